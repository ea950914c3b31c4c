/*
 * Frames both players each frame. It centres vertically on their midpoint plus the height offset
 * taken at Start, and when they are 8 units or more apart it sets the orthographic size to that
 * distance. After setGameOverMovement, which earthScript calls, it stops tracking and waits for
 * the Start axis to reload MainScene.
 */
using UnityEngine;
using System;
public class cameraScript : MonoBehaviour
{

    public GameObject player;
    public GameObject player2;
    public float playersDistance;
    public bool gameOver;
    private Vector2 offset;
	void Start () {

        offset = new Vector2(transform.position.x,transform.position.y-player.transform.position.y);
	}

    public void setGameOverMovement(Vector3 pos,float cameraSize) {

        gameOver = true;
        Camera.main.transform.position = pos;
        Camera.main.orthographicSize = cameraSize;
    
    }
	
	// Update is called once per frame
	void Update () {

        if(!gameOver){
            playersDistance = Math.Abs(player.transform.position.y - player2.transform.position.y);

        // Below 8 the size stays at its last value, so the view does not shrink back.
        if (playersDistance >= 8f)
        {
            Camera.main.orthographicSize = playersDistance;
        }

        transform.position = new Vector3(transform.position.x,((player.transform.position.y+player2.transform.position.y)/2f)+offset.y,transform.position.z);
            }
        else
        {
            if (Input.GetAxisRaw("Start") != 0)
            {
                GetComponent<AudioSource>().Play();
                Application.LoadLevel("MainScene");
            }
        }
	}
}
