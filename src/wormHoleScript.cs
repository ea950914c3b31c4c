using UnityEngine;

/// <summary>
/// Linked exit for teleport; the player script moves players onto anotherWormHole's position.
/// </summary>
public class wormHoleScript : MonoBehaviour {

    public GameObject anotherWormHole;
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
