/*
 * Sets up every test on a fresh MainScene with an empty temporary save folder, and captures the
 * console in Printed. Dispose puts the console back and deletes the folder. Tests do not run in
 * parallel because Program, SaveLoad and the engine keep their state in static fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays MainScene through the example's own scene building and frame loop.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        SaveLoad.savedGames = new List<ScoreDataScript>();
        // Captured before LoadLevel, so the "== MainScene ==" line is in Printed too.
        Console.SetOut(output);
        Program.LoadLevel("MainScene");
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected string Printed => output.ToString();

    protected static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Play(line);
        }
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static void SaveScore(string name, float score)
    {
        SaveLoad.currentSavedGame = new ScoreDataScript(name, score);
        SaveLoad.Save();
    }
}
