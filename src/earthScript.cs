/*
 * Ends the round when a Player-tagged object enters this trigger. The camera is moved onto that
 * object at size 10, and the game manager is told the game is over. Every other Player-tagged
 * object is then destroyed.
 */
using UnityEngine;

public class earthScript : MonoBehaviour {

    public GameObject gameManager;
    public GameObject camera;
	void Start () {
	}

	// Update is called once per frame
	void Update () {	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player") { 
        Vector3 pos;
        // Uses the camera's own z, so only the x and y of the player are taken.
        pos = new Vector3(other.gameObject.transform.position.x,other.gameObject.transform.position.y,Camera.main.transform.position.z);
        camera.GetComponent<cameraScript>().setGameOverMovement(pos,10);
        gameManager.GetComponent<gameManagerScript>().setGameOver();

            GameObject[] gos;
            gos = GameObject.FindGameObjectsWithTag("Player");

            foreach (GameObject go in gos)
            {
                if (go != other.gameObject)
                {
                    Destroy(go);
                }
            }
        
        }
        
    }
}
