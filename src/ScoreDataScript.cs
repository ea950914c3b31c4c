/*
 * Declares two serializable data holders. ScoreDataScript is one name and score entry that
 * SaveLoad writes to XML. patientData holds a name, a code, two side flags, a seated-mode flag and
 * per-side angle and distance limits. Each class has a constructor that copies every argument into
 * the matching field. Each also has an empty parameterless constructor, which XmlSerializer needs
 * to rebuild ScoreDataScript entries on load.
 */
using UnityEngine;

[System.Serializable]
public class ScoreDataScript
{
    public string name;
    public float score;

    public ScoreDataScript(string name, float score)
    {
        this.name = name;
        this.score = score;
    }
    public ScoreDataScript()
    {

    }
}

[System.Serializable]
public class patientData
{
    public string name; 
    public int code;
    public bool hemiparesiaDireita;
    public bool hemiparesiaEsquerda;
    public bool seatedMode;
    public int maxAngleLimRight;
    public int maxAngleLimLeft;
    public double maxDistanceRight;
    public double maxDistanceLeft;
    public double maxRightArmDistance;
    public double maxLeftArmDistance;

    /// <summary>
    /// The parameter order differs from the field order: seatedMode comes after the two distances
    /// and before the arm distances.
    /// </summary>
    public patientData(string name, int code, bool hemiparesiaDireita, bool hemiParesiaEsquerda,int maxAngleLimRight, int maxAngleLimLeft, double maxDistanceRight, double maxDistanceLeft, bool seatedMode, double maxRightArmDistance , double maxLeftArmDistance)
    {
        this.name = name;
        this.code = code;
        this.hemiparesiaDireita = hemiparesiaDireita;
        this.hemiparesiaEsquerda = hemiParesiaEsquerda;
        this.maxAngleLimLeft = maxAngleLimLeft;
        this.maxAngleLimRight = maxAngleLimRight;
        this.maxDistanceLeft = maxDistanceLeft;
        this.maxDistanceRight = maxDistanceRight;
        this.maxLeftArmDistance = maxLeftArmDistance;
        this.maxRightArmDistance = maxRightArmDistance;
        this.seatedMode = seatedMode;

    }
    public patientData()
    {

    }
}
