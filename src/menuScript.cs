using UnityEngine;

public class menuScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

        // Loads scores once at menu exit so the list is populated before the round.
        if(Input.GetAxisRaw("Start") != 0){
            SaveLoad.Load();
            Debug.Log(SaveLoad.savedGames.Count);
            GetComponent<AudioSource>().Play();
            Application.LoadLevel("MainScene");
        }
	}
}
