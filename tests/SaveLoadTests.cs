/*
 * Checks that scores saved one by one come back from the file in order with their values, and that
 * Load leaves the list in place when the file is missing or unreadable.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveLoadTests : GameTest
{
    [Fact]
    public void ResultsSavedOneAfterAnotherComeBackFromTheFileInOrder()
    {
        SaveScore("Ana", 12.5f);
        SaveScore("Bia", 7.25f);
        SaveLoad.savedGames = new List<ScoreDataScript>();

        SaveLoad.Load();

        Assert.Equal(new[] { "Ana", "Bia" }, SaveLoad.savedGames.Select(game => game.name));
        Assert.Equal(new[] { 12.5f, 7.25f }, SaveLoad.savedGames.Select(game => game.score));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("not a list of scores")]
    public void AMissingOrUnreadableFileKeepsTheList(string content)
    {
        if (content != null)
        {
            // Writes text that is no list of scores under persistentDataPath as jogosSalvos4.gd.
            File.WriteAllText(Application.persistentDataPath + "/jogosSalvos4.gd", content);
        }
        List<ScoreDataScript> kept = SaveLoad.savedGames = new List<ScoreDataScript> { new ScoreDataScript("Ana", 3) };

        SaveLoad.Load();

        // Same, not merely equal: Load must not swap in another list.
        Assert.Same(kept, SaveLoad.savedGames);
        Assert.Single(kept);
    }
}
