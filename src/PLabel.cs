/*
 * Makes this object follow player1 in x and y at the offset measured at Start, leaving its own z
 * unchanged.
 */
using UnityEngine;

public class PLabel : MonoBehaviour {

    public GameObject player1;
    private Vector3 offset;
	void Start () {

        offset = new Vector2(transform.position.x - player1.transform.position.x,transform.position.y-player1.transform.position.y);
	}
	
	// Update is called once per frame
	void Update () {

        // Stops following once player1 has been destroyed.
        if (player1)
        {
            transform.position = new Vector3(player1.transform.position.x + offset.x, player1.transform.position.y + offset.y, transform.position.z);
        }
	    
	}
}
