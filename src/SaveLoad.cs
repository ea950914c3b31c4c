/*
 * Keeps a static list of score entries shared by every scene and stores it as XML in one file
 * under the persistent data path. Save appends currentSavedGame to the list and writes the whole
 * list to the file, so callers load first or stored entries are lost. Load replaces the list from
 * the file when the file exists and can be parsed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public static class SaveLoad
{
    public static ScoreDataScript currentSavedGame;
    public static List<ScoreDataScript> savedGames = new List<ScoreDataScript>();

    public static void Save()
    {
        savedGames.Add(currentSavedGame);
        XmlSerializer serializer = new XmlSerializer(typeof(List<ScoreDataScript>));
        // File.Create truncates an existing file, so the file holds exactly the list written next.
        FileStream file = File.Create(Application.persistentDataPath + "/jogosSalvos4.gd");
        serializer.Serialize(file, savedGames);
        file.Close();
    }

    //this will loads a file to determined path

    public static void Load()
    {
        //checks if file exists, to avoid null pointers
        if (File.Exists(Application.persistentDataPath + "/jogosSalvos4.gd"))
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<ScoreDataScript>));
            FileStream file = File.Open(Application.persistentDataPath + "/jogosSalvos4.gd", FileMode.Open);

            try
            {
                XmlReader reader = XmlReader.Create(file);
                savedGames = (List<ScoreDataScript>)serializer.Deserialize(reader);
            }
            catch (InvalidOperationException)
            {
                // unreadable file: keep the current list
            }

            file.Close();
        }
    }
}
