using UnityEngine;

/// <summary>
/// Holds no logic; the wall behaviour comes from the wall2 tag checked by the players.
/// </summary>
public class wallScript2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
