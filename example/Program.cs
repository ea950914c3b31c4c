// Plays the Unity engine's part for the game's scripts: builds the menu and MainScene in code, runs the
// frames, takes one line of input a frame from standard input and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// All state is static, and the tests call LoadLevel and Play directly, so one process runs one
/// game at a time.
/// </summary>
public static class Program
{
    /// <summary>
    /// Objects already sent Start. HashSet.Add returns true only for a new entry, so
    /// Where(started.Add) picks each object once.
    /// </summary>
    static readonly HashSet<GameObject> started = new HashSet<GameObject>();
    /// <summary>
    /// Clock reading at the previous frame or at the last level load, from which Frame measures
    /// smoothDeltaTime.
    /// </summary>
    static float lastFrame;

    public static void Main()
    {
        LoadLevel("menu");
        // Reads until end of input; the loop's step calls Show after each line is played, so every
        // echoed line is followed by the state it left.
        for (string line; (line = Console.ReadLine()) != null; Show())
        {
            Console.WriteLine("> " + line);
            Play(line);
        }
    }

    /// <summary>
    /// One line of input: the axes held for a frame ("Impulso1", "Horizontal2 -1"), "hit A B",
    /// "type TEXT", or "wait SECONDS" to run frames with nothing held.
    /// </summary>
    public static void Play(string line)
    {
        // A blank line yields no words and falls to the last branch, which runs one frame with
        // nothing held.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An axis lasts only for the frames of its own line, so the next line that does not name
        // it releases it.
        Input.axes.Clear();
        if (words.Length == 3 && words[0] == "hit")
        {
            GameObject a = GameObject.Find(words[1]), b = GameObject.Find(words[2]);
            // The name printed is the first one not found: B only when A exists.
            if (!a || !b)
            {
                Console.WriteLine("nothing named " + (a ? words[2] : words[1]));
            }
            // A frame still runs without the contact, so time and Update go on.
            Frame(!a || !b ? null : () =>
            {
                // Each side gets the other's collider, A first, inside Frame after Start and
                // before Update.
                a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
                b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
            });
        }
        else if (words.Length > 1 && words[0] == "type")
        {
            // After Trim, Substring(5) drops "type " and keeps the rest with its inner spaces, so
            // "type Bia Lopes" sets "Bia Lopes".
            GameObject.Find("nameField").GetComponent<InputField>().text = line.Trim().Substring(5);
            Frame();
        }
        else if (words.Length == 2 && words[0] == "wait")
        {
            // Invariant culture, so "0.2" parses with a dot on any locale.
            float end = Time.realtimeSinceStartup + float.Parse(words[1], CultureInfo.InvariantCulture);
            // The do-while runs at least one frame even for "wait 0", with about 15 ms between
            // frames.
            do
            {
                Thread.Sleep(15);
                Frame();
            } while (Time.realtimeSinceStartup < end);
        }
        else
        {
            string axis = null;
            // A number after an axis sets that axis's value, and any other word starts a new axis
            // held at 1. "Horizontal2 -1 Impulso2" gives Horizontal2 = -1 and Impulso2 = 1. A
            // leading number has no axis before it, so it is held as an axis of that name.
            foreach (string word in words)
            {
                if (axis != null && float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                {
                    Input.axes[axis] = value;
                }
                else
                {
                    Input.axes[axis = word] = 1;
                }
            }
            Frame();
        }
    }

    /// <summary>Start once on new objects, the frame's contacts, Update on active ones, then the level asked for.</summary>
    static void Frame(Action contacts = null)
    {
        // Measured from the previous frame, or from the level load for a level's first frame.
        Time.smoothDeltaTime = Time.realtimeSinceStartup - lastFrame;
        lastFrame = Time.realtimeSinceStartup;
        // The array is taken before the loop, so objects made during Start get their Start on the
        // next frame.
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>().Where(started.Add))
        {
            go.SendMessage("Start");
        }
        // Contacts come after Start, so objects made in the last frame are set up before they are
        // touched.
        contacts?.Invoke();
        // Only active objects get Update, though Start above reaches inactive ones too. An object
        // destroyed earlier in this loop gets nothing, because SendMessage checks that it is live.
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>().Where(go => go.activeSelf))
        {
            go.SendMessage("Update");
        }
        // The requested level loads only after every Update of this frame.
        if (Application.levelToLoad != null)
        {
            LoadLevel(Application.levelToLoad);
        }
    }

    /// <summary>Drops every object of the old scene and builds the menu or MainScene.</summary>
    public static void LoadLevel(string level)
    {
        // Cleared first, so the request is not loaded again at the end of the next frame.
        Application.levelToLoad = null;
        // Destroy removes each object from the live list; iterating the array taken beforehand
        // keeps that from disturbing the loop.
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
        {
            Object.Destroy(go);
        }
        // Emptied so the next frame sends Start to every object of the new scene.
        started.Clear();
        lastFrame = Time.realtimeSinceStartup;
        Console.WriteLine("== " + level + " ==");
        // Any name but "MainScene" builds the menu.
        if (level != "MainScene")
        {
            GameObject menu = new GameObject("menu");
            menu.AddComponent<AudioSource>();
            menu.AddComponent<menuScript>();
            return;
        }

        // Ship places each planet 2 below its ship, at (-3, 0) and (3, 0).
        GameObject player1 = Ship("player1", new Vector3(-3, 2), "planet1");
        GameObject player2 = Ship("player2", new Vector3(3, 2), "planet2");
        Solid("wall", new Vector3(-8, 0), "wall");
        Solid("wall2", new Vector3(8, 0), "wall2").AddComponent<wallScript2>();
        GameObject hole1 = Solid("wormHole1", new Vector3(-5, 6), "wormHole"), hole2 = Solid("wormHole2", new Vector3(5, 12), "wormHole");
        // Each wormhole points at the other.
        hole1.AddComponent<wormHoleScript>().anotherWormHole = hole2;
        hole2.AddComponent<wormHoleScript>().anotherWormHole = hole1;

        // Camera.main looks up the "MainCamera" tag.
        GameObject camera = Thing("camera", new Vector3(0, 0, -10), "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        cameraScript follow = camera.AddComponent<cameraScript>();
        follow.player = player1;
        follow.player2 = player2;
        // Both labels use the field player1. Label1 starts at an offset of (-1, 1) from player1,
        // which the tests expect it to keep.
        Thing("label1", new Vector3(-4, 3)).AddComponent<PLabel>().player1 = player1;
        Thing("label2", new Vector3(2, 3)).AddComponent<PLabel>().player1 = player2;

        // Show, the tests and "type" find these objects by name: gameOverPanel holds bestPanel and
        // otherPanel, and nameField sits in bestPanel.
        GameObject manager = new GameObject("gameManager");
        gameManagerScript game = manager.AddComponent<gameManagerScript>();
        game.timeLabel = Child("timeLabel", manager).AddComponent<Text>();
        game.timeLabel.text = "Tempo: 0";
        game.gameOverPanel = Child("gameOverPanel", manager);
        game.foiOMelhorPanel = Child("bestPanel", game.gameOverPanel);
        game.naoFoiOMelhor = Child("otherPanel", game.gameOverPanel);
        game.currentWinnerLabel = Child("bestTime", game.foiOMelhorPanel).AddComponent<Text>();
        game.textField = Child("nameField", game.foiOMelhorPanel).AddComponent<InputField>();
        game.currentScoreLabel = Child("currentTime", game.naoFoiOMelhor).AddComponent<Text>();
        game.bestScoreLabel = Child("bestScore", game.naoFoiOMelhor).AddComponent<Text>();
        // Show prints a text only when its parent is active, so only timeLabel shows until the
        // panels are turned on.
        game.gameOverPanel.SetActive(false);
        game.foiOMelhorPanel.SetActive(false);
        game.naoFoiOMelhor.SetActive(false);

        // A Solid, so "hit" can pass its collider.
        earthScript earth = Solid("earth", new Vector3(0, 20)).AddComponent<earthScript>();
        earth.gameManager = manager;
        earth.camera = camera;
    }

    static GameObject Thing(string name, Vector3 position, string tag = "Untagged")
    {
        GameObject thing = new GameObject(name) { tag = tag };
        thing.transform.position = position;
        return thing;
    }

    /// <summary>A thing that ships can touch.</summary>
    static GameObject Solid(string name, Vector3 position, string tag = "Untagged")
    {
        // This Collider2D is what "hit" hands to the other object's OnTriggerEnter2D.
        GameObject solid = Thing(name, position, tag);
        solid.AddComponent<Collider2D>();
        return solid;
    }

    static GameObject Child(string name, GameObject parent, string tag = "Untagged")
    {
        // Transform keeps no link between the two positions, so the child stays where it starts
        // unless it is moved itself.
        GameObject child = Thing(name, parent.transform.position, tag);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>A ship joined to its own planet, which is built below it with its orbit and atmosphere.</summary>
    static GameObject Ship(string name, Vector3 position, string planetName)
    {
        GameObject planet = Thing(planetName, position - new Vector3(0, 2));
        // planetName.Last() is the final character, so planet1 gets atmosphere1 and orbit1.
        GameObject atmosphere = Child("atmosphere" + planetName.Last(), planet, "estratosfera");
        atmosphere.AddComponent<Collider2D>();
        GameObject orbitObject = Child("orbit" + planetName.Last(), planet, "orbit");
        orbitObject.AddComponent<Collider2D>();
        orbitScript orbit = orbitObject.AddComponent<orbitScript>();
        orbit.planet = planet;
        orbit.stratosfera = atmosphere;

        GameObject ship = Solid(name, position, "Player");
        ship.AddComponent<AudioSource>();
        // The joint sits on the planet and holds the ship's body; Show reports the ship as joined
        // to whichever object has an enabled joint holding that body.
        FixedJoint2D joint = planet.AddComponent<FixedJoint2D>();
        joint.connectedBody = ship.AddComponent<Rigidbody2D>();
        // "player1" gets playerScript and any other name gets playerScript2; dynamic lets the
        // assignments below bind on either type at run time.
        dynamic script = name == "player1" ? ship.AddComponent<playerScript>() : ship.AddComponent<playerScript2>();
        // Names such as "player1/sprite" are what the Animator prints in its "[animation]" lines.
        script.playerSprite = Child(name + "/sprite", ship);
        script.playerSprite.AddComponent<Animator>();
        script.propulsor = Child(name + "/propulsor", ship);
        script.propulsor.AddComponent<Animator>();
        // The clips are named so that AudioSource.Play prints which one sounds.
        script.voice1 = new AudioClip { name = "voice1" };
        script.voice2 = new AudioClip { name = "voice2" };
        script.teleport = new AudioClip { name = "teleport" };
        script.currentPlanet = planet;
        script.currentStratosfera = atmosphere;
        return ship;
    }

    static void Show()
    {
        // The menu has no gameManager, so nothing is printed there.
        if (!GameObject.Find("gameManager"))
        {
            return;
        }
        // Destroyed ships have left the live list and are not printed.
        foreach (GameObject ship in GameObject.FindGameObjectsWithTag("Player"))
        {
            Rigidbody2D body = ship.GetComponent<Rigidbody2D>();
            // A ship that no enabled joint holds prints "nothing".
            FixedJoint2D joint = Object.FindObjectsOfType<FixedJoint2D>().FirstOrDefault(j => j.enabled && j.connectedBody == body);
            Console.WriteLine($"{ship.name} at {ship.transform.position}, force {body.force}, drag {body.drag}, joined to {(joint ? joint.gameObject.name : "nothing")}");
        }
        Console.WriteLine($"camera at {Camera.main.transform.position}, size {Camera.main.orthographicSize}");
        foreach (PLabel label in Object.FindObjectsOfType<PLabel>())
        {
            Console.WriteLine($"{label.gameObject.name} at {label.transform.position}");
        }
        foreach (string panel in new[] { "gameOverPanel", "bestPanel", "otherPanel" }.Where(p => GameObject.Find(p).activeSelf))
        {
            Console.WriteLine("panel " + panel + " shows");
        }
        // Text and InputField each declare their own text field, so it is read through dynamic.
        foreach (Behaviour field in Object.FindObjectsOfType<Behaviour>().Where(b => (b is Text || b is InputField) && b.transform.parent.gameObject.activeSelf))
        {
            Console.WriteLine($"{field.gameObject.name}: {((dynamic)field).text}");
        }
    }
}
