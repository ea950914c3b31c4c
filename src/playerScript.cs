/*
 * Controls player one's ship. Each press of Impulso1 gives one thrust along the sprite's up and
 * frees the ship from its planet's joint, and Horizontal turns the sprite. Entering a new
 * stratosfera adds drag and a pull toward its centre every frame until an orbit trigger
 * re-attaches the ship to that orbit's parent planet. Wormholes move the ship to the linked
 * wormhole. Touching wall or wall2 starts a half-second fade, after which the ship is placed 2
 * units beside the opposite wall.
 */
using UnityEngine;
using System.Collections.Generic;

public class playerScript : MonoBehaviour {

    public GameObject playerSprite;
    public GameObject propulsor;
    public GameObject currentStratosfera;
    public GameObject currentPlanet;
    public AudioClip voice1;
    public AudioClip voice2;
    public AudioClip teleport;
    List<AudioClip> clips = new List<AudioClip>();
    int voiceCount = 0;
    /// <summary>
    /// True while Impulso1 is held, so holding the button gives a single impulse until it is
    /// released.
    /// </summary>
    bool axInUse = false;
    /// <summary>
    /// 0 after a wall contact and 1 after wall2; it picks whether the ship lands at the other
    /// wall's x minus 2 or plus 2.
    /// </summary>
    int direction;
    float startTime;
    float timeNow;
    float interval = 0.5f;
    float forceFactor = 80;
    GameObject anotherWall;
    GameObject enteredStratosfera;
    GameObject arrivedWormHole;
    public bool touching;
    bool touchedStratosfera;

    void Start () {
        clips.Add(voice1);
        clips.Add(voice2);
	}

	// Update is called once per frame
	void Update () {

        if (Input.GetAxisRaw("Impulso1") != 0 && axInUse == false)
        {
            playerSprite.GetComponent<Animator>().SetTrigger("impulso");
            this.GetComponent<Rigidbody2D>().AddForce(playerSprite.transform.up * 5);
            propulsor.GetComponent<Animator>().SetTrigger("foguinho");
            // Disables the current planet's joint so the impulse can carry the ship away;
            // currentPlanet must already be set.
            currentPlanet.GetComponent<FixedJoint2D>().enabled = false;
            this.GetComponent<Rigidbody2D>().freezeRotation = true;
            this.GetComponent<AudioSource>().clip = voice1;
            this.GetComponent<AudioSource>().Play();
            axInUse = true;
        }
        if (Input.GetAxisRaw("Impulso1") == 0)
        {
            axInUse = false;
        }

        if (touchedStratosfera)
        {
            // The pull grows with distance from the stratosfera's centre. Example: 3 units away
            // gives 240 times smoothDeltaTime of force, acting together with the drag of 20 set on
            // entry.
            this.GetComponent<Rigidbody2D>().AddForce((enteredStratosfera.transform.position - transform.position) * forceFactor * Time.smoothDeltaTime);
        }
        // Turns only the sprite, by up to 4 degrees a frame; the thrust direction follows the
        // sprite's up.
        playerSprite.transform.RotateAround(playerSprite.transform.position, Vector3.forward, Input.GetAxis("Horizontal") * 4);

    
        if(touching){
            waitAndTeleport();
        
        }
	}

    void waitAndTeleport()
    {
        timeNow = Time.realtimeSinceStartup;
        if (timeNow > startTime + interval)
        {
            if (direction == 0)
            {
                transform.position = new Vector3(anotherWall.transform.position.x -2, this.gameObject.transform.position.y);
            }
            if (direction == 1)
            {
                transform.position = new Vector3(anotherWall.transform.position.x + 2, this.gameObject.transform.position.y);
            }
            touching = false;
        }
    
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        // Skips the stratosfera the ship is already assigned to, so crossing it again adds no drag
        // or pull.
        if ((other.gameObject.tag == "estratosfera") && currentStratosfera != other.gameObject)
        {
            // orbitScript sets drag back to 0 when the ship reaches an orbit.
            this.GetComponent<Rigidbody2D>().drag = 20;
            enteredStratosfera = other.gameObject;
            touchedStratosfera = true;

        }
        if (other.gameObject.tag == "orbit")
        {
            touchedStratosfera = false;
            // The stratosfera becomes current only when its orbit is reached; passing through one
            // without orbiting leaves the old one current.
            currentStratosfera = enteredStratosfera;
            this.GetComponent<Rigidbody2D>().freezeRotation = false;
            currentPlanet = other.gameObject.transform.parent.gameObject;
            currentPlanet.GetComponent<FixedJoint2D>().enabled = true;
        }
        // The exit is a wormhole too: the contact made by arriving on it is ignored once, so the
        // ship does not bounce straight back.
        if (other.gameObject.tag == "wormHole" && other.gameObject != arrivedWormHole)
        {
            arrivedWormHole = other.GetComponent<wormHoleScript>().anotherWormHole;
            transform.position = arrivedWormHole.transform.position;

        }
        else if (other.gameObject == arrivedWormHole)
        {
            arrivedWormHole = null;
        }
        if (other.gameObject.tag == "wall")
        {
            anotherWall = GameObject.FindGameObjectWithTag("wall2");
            touching = true;
            direction = 0;
            startTime = Time.realtimeSinceStartup;
            playerSprite.GetComponent<Animator>().SetTrigger("fadeOut");
            

        }
        if (other.gameObject.tag == "wall2")
        {
            anotherWall = GameObject.FindGameObjectWithTag("wall");
            touching = true;
            direction = 1;
            startTime = Time.realtimeSinceStartup;
            playerSprite.GetComponent<Animator>().SetTrigger("fadeOut");
        }
    }
}
