/*
 * When a Player enters this trigger, attaches that player's Rigidbody2D to the planet's
 * FixedJoint2D and clears its drag. It also records this stratosfera as the player's current one,
 * through playerScript if present and otherwise playerScript2.
 */
using UnityEngine;

public class orbitScript : MonoBehaviour {

    public GameObject planet;
    public GameObject stratosfera;
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            planet.GetComponent<FixedJoint2D>().connectedBody = other.gameObject.GetComponent<Rigidbody2D>();
            other.GetComponent<Rigidbody2D>().drag = 0;
            if (other.GetComponent<playerScript>())
                other.GetComponent<playerScript>().currentStratosfera = stratosfera;
            else
                other.GetComponent<playerScript2>().currentStratosfera = stratosfera;

        }

    }
}
