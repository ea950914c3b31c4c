/*
 * Plays MainScene, and once the menu, through the same input lines a player would send. Each test
 * then checks forces, joints, positions, panel texts and the printed animation and sound lines.
 * Times come from a real clock, so the timed checks use ranges.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : GameTest
{
    static string Shown(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// The cast gives ?? a single type, so it returns whichever of the two scripts the ship
    /// carries.
    /// </summary>
    static MonoBehaviour Pilot(GameObject ship)
    {
        return (MonoBehaviour)ship.GetComponent<playerScript>() ?? ship.GetComponent<playerScript2>();
    }

    [Fact]
    public void StartInTheMenuLoadsTheScoresPlaysItsSoundAndLoadsMainScene()
    {
        // The score is written to the file and the list emptied, so one entry after Start shows
        // that the menu loaded it back.
        SaveScore("Ana", 3);
        SaveLoad.savedGames = new List<ScoreDataScript>();
        Program.LoadLevel("menu");

        // "Start" is held as an axis for one frame, and MainScene loads at that frame's end, which
        // destroys the menu.
        Play("Start");

        Assert.Single(SaveLoad.savedGames);
        Assert.Contains("[sound] menu", Printed);
        Assert.Null(Find("menu"));
        Assert.NotNull(Find("player1"));
    }

    [Theory]
    [InlineData("player1", "Horizontal", "Impulso1")]
    [InlineData("player2", "Horizontal2", "Impulso2")]
    public void OnePressLaunchesTheTurnedShipOnceUntilTheAxisIsLetGo(string ship, string horizontal, string impulse)
    {
        Play(horizontal + " 1", impulse);

        Rigidbody2D body = Find(ship).GetComponent<Rigidbody2D>();
        // One frame of Horizontal is expected to turn the ship 4 degrees. A force of 5 along
        // Transform.up, (-sin, cos), gives x ≈ -0.349 and y ≈ 4.988.
        float turn = 4 * MathF.PI / 180;
        Assert.Equal(-5 * MathF.Sin(turn), body.force.x, 3);
        Assert.Equal(5 * MathF.Cos(turn), body.force.y, 3);
        Assert.True(body.freezeRotation);
        Assert.False(Find("planet" + ship.Last()).GetComponent<FixedJoint2D>().enabled);
        Assert.Contains($"[animation] {ship}/sprite: impulso", Printed);
        Assert.Contains($"[animation] {ship}/propulsor: foguinho", Printed);
        Assert.Contains($"[sound] {ship} plays voice1", Printed);

        // Holding the axis into a second line adds nothing; the empty line releases it, and the
        // next press adds another 5 in the same direction.
        Play(impulse);
        Assert.Equal(5 * MathF.Cos(turn), body.force.y, 3);
        Play("", impulse);
        Assert.Equal(10 * MathF.Cos(turn), body.force.y, 3);
    }

    [Fact]
    public void AnotherPlanetsAtmospherePullsTheShipButTheOneJustLeftDoesNot()
    {
        Rigidbody2D body = Find("player1").GetComponent<Rigidbody2D>();
        // The ship's own atmosphere1 leaves drag at 0 and the launch force unchanged.
        Play("Impulso1", "hit player1 atmosphere1", "");
        Assert.Equal(0, body.drag);
        Assert.Equal(5, body.force.y);

        Play("hit player1 atmosphere2", "wait 0.2");

        // The ship at (-3, 2) is pulled toward (3, 0) by 80 times the distance a second.
        Vector2 pull = body.force - new Vector2(0, 5);
        Assert.Equal(20, body.drag);
        // From (-3, 2) to (3, 0) the offset is (6, -2), so y/x stays -1/3. The lower bound 96 is
        // 0.2 s of pull, and the upper bound 480 leaves room for frames that run long.
        Assert.InRange(pull.x, 6 * 80 * 0.2f, 6 * 80 * 1f);
        Assert.Equal(-1 / 3f, pull.y / pull.x, 3);
    }

    [Theory]
    [InlineData("player1", "Impulso1", "2")]
    [InlineData("player2", "Impulso2", "1")]
    public void EnteringAnOrbitJoinsTheShipToThatPlanet(string ship, string impulse, string planet)
    {
        // The ship launches, enters the other planet's atmosphere and then its orbit.
        Play(impulse, "hit " + ship + " atmosphere" + planet, "hit " + ship + " orbit" + planet);

        Rigidbody2D body = Find(ship).GetComponent<Rigidbody2D>();
        FixedJoint2D joint = Find("planet" + planet).GetComponent<FixedJoint2D>();
        dynamic pilot = Pilot(Find(ship));
        Assert.Same(body, joint.connectedBody);
        Assert.True(joint.enabled);
        Assert.Equal(0, body.drag);
        Assert.False(body.freezeRotation);
        Assert.Same(joint.gameObject, pilot.currentPlanet);
        Assert.Same(Find("atmosphere" + planet), pilot.currentStratosfera);
        Vector2 force = body.force;
        // Once joined, the passing time adds no force.
        Play("wait 0.1");
        Assert.Equal(force, body.force);
    }

    [Theory]
    [InlineData("player1", "wall", 6)]
    [InlineData("player2", "wall2", -6)]
    public void TouchingAWallMovesTheShipInsideTheOtherWallHalfASecondLater(string ship, string wall, float x)
    {
        Vector3 start = Find(ship).transform.position;
        Play($"hit {ship} {wall}");
        Assert.Contains($"[animation] {ship}/sprite: fadeOut", Printed);
        // The fade starts at once, but the ship does not move in that frame.
        Assert.Equal(start, Find(ship).transform.position);

        // 0.6 s is past the half second; y stays 2.
        Play("wait 0.6");

        Assert.Equal(new Vector3(x, 2), Find(ship).transform.position);
    }

    [Theory]
    [InlineData("player1")]
    [InlineData("player2")]
    public void AWormholeMovesTheShipOntoTheLinkedOne(string ship)
    {
        // Either ship lands on wormHole2 at (5, 12).
        Play($"hit {ship} wormHole1");

        Assert.Equal(Find("wormHole2").transform.position, Find(ship).transform.position);

        // The contact made by landing on the linked wormhole sends the ship nowhere; the next one does.
        Play($"hit {ship} wormHole2");
        Assert.Equal(Find("wormHole2").transform.position, Find(ship).transform.position);
        Play($"hit {ship} wormHole2");
        Assert.Equal(Find("wormHole1").transform.position, Find(ship).transform.position);
    }

    [Fact]
    public void TheCameraFollowsTheShipsAndWidensOnceTheyAreFarApart()
    {
        // After one frame, with both ships at height 2, the camera is at its start with size 5.
        Play("");
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.Equal(5, Camera.main.orthographicSize);

        Play("hit player2 wormHole1");

        // Ships at heights 2 and 12, and the camera started 2 below them.
        Assert.Equal(new Vector3(0, 5, -10), Camera.main.transform.position);
        Assert.Equal(10, Camera.main.orthographicSize);
    }

    [Fact]
    public void ALabelKeepsItsOffsetFromItsShipAndStaysOnceTheShipIsGone()
    {
        // player1 lands at (5, 12), and label1 keeps its (-1, 1) offset.
        Play("hit player1 wormHole1");
        Assert.Equal(new Vector3(4, 13), Find("label1").transform.position);

        // player2 at the earth ends the round and player1 is gone; the extra frame shows that the
        // label holds its last place.
        Play("hit player2 earth", "");

        Assert.Null(Find("player1"));
        Assert.Equal(new Vector3(4, 13), Find("label1").transform.position);
    }

    [Fact]
    public void TheTimeLabelRisesATenthEveryTenthOfASecond()
    {
        float begin = Time.realtimeSinceStartup;
        Play("wait 0.35");

        Assert.StartsWith("Tempo: ", Shown("timeLabel"));
        // Substring(7) drops "Tempo: ", so 0.35 s of frames should read between 0.2 and 0.4.
        Assert.InRange(float.Parse(Shown("timeLabel").Substring(7), CultureInfo.CurrentCulture), 0.2f, 0.4f);

        // A frame that lasts longer counts every tenth that passed in it.
        Thread.Sleep(400);
        Play("");
        float elapsed = Time.realtimeSinceStartup - begin;
        // The lower bound lets the label trail the clock by up to 0.25 s.
        Assert.InRange(float.Parse(Shown("timeLabel").Substring(7), CultureInfo.CurrentCulture), elapsed - 0.25f, elapsed);
    }

    [Fact]
    public void TheFirstShipAtTheEarthEndsTheRoundWithABestTimeWhenNoneIsSaved()
    {
        // The short wait gives a nonzero time before player1 reaches the earth.
        Play("wait 0.15", "hit player1 earth");
        string time = Shown("timeLabel");

        Assert.Equal(new Vector3(-3, 2, -10), Camera.main.transform.position);
        Assert.Equal(10, Camera.main.orthographicSize);
        Assert.NotNull(Find("player1"));
        Assert.Null(Find("player2"));
        Assert.True(Find("gameOverPanel").activeSelf);
        Assert.True(Find("bestPanel").activeSelf);
        Assert.False(Find("otherPanel").activeSelf);
        Assert.Equal(time, Shown("bestTime"));
        // The label stops counting once the round ends.
        Play("wait 0.2");
        Assert.Equal(time, Shown("timeLabel"));
    }

    [Fact]
    public void StartAfterABestTimeSavesTheTypedNameAndRestarts()
    {
        // A saved 100 loses to this run, so the run is the best time and nameField is shown.
        SaveScore("Ana", 100);
        // Kept to check that Start leaves this ship destroyed and builds a new one.
        GameObject player = Find("player1");
        Play("wait 0.15", "hit player2 earth", "type Bia Lopes");
        string time = Shown("bestTime");

        Play("Start");

        // Reloading from the file checks what Start wrote after Ana.
        SaveLoad.savedGames = new List<ScoreDataScript>();
        SaveLoad.Load();
        Assert.Equal(new[] { "Ana", "Bia Lopes" }, SaveLoad.savedGames.Select(game => game.name));
        Assert.Equal(time, "Tempo: " + SaveLoad.savedGames[1].score);
        Assert.Contains("[sound] camera", Printed);
        Assert.False(player);
        Assert.NotNull(Find("player1"));
    }

    [Fact]
    public void ATimeThatIsNotTheBestShowsTheBestOneAndStartSavesNothing()
    {
        // A saved 0.05 beats any run that waited 0.15 s, so otherPanel shows instead.
        SaveScore("Ana", 0.05f);
        Play("wait 0.15", "hit player2 earth");

        Assert.True(Find("otherPanel").activeSelf);
        Assert.False(Find("bestPanel").activeSelf);
        Assert.Equal(Shown("timeLabel"), Shown("currentTime"));
        Assert.Equal("Melhor: Ana: " + 0.05f, Shown("bestScore"));

        Play("Start");

        // One entry means Start wrote nothing, and the reset label shows that the scene loaded
        // again.
        SaveLoad.Load();
        Assert.Single(SaveLoad.savedGames);
        Assert.Equal("Tempo: 0", Shown("timeLabel"));
    }
}
