/*
 * Tests start-up and the menu: what the first frame sets up, the Play button starting a round, and
 * Escape or Backspace quitting. It also tests remote config loading, where a value of the wrong
 * type stops the keys after it from being applied.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartSetsUpAndShowsTheMenu()
    {
        Engine.Frame(0);

        // The first frame caps the frame rate at 30, preloads an interstitial and starts the main
        // theme.
        Assert.Equal(30, Application.targetFrameRate);
        Assert.True(AdManager.Interstitial.IsLoaded);
        Assert.Contains("sound: MainTheme", Printed());
        Assert.Equal("Menu/Play/Label: Play", Line("Menu/Play/Label"));
        Assert.Null(Line("Game/Verse"));
    }

    [Fact]
    public void PlayStartsARound()
    {
        Engine.Frame(0);

        Click("Play");

        Assert.Null(Line("Menu/Play/Label"));
        Assert.Equal("Game/Scores: 0", Line("Game/Scores"));
        // Nothing has been taken yet, so the new verse is all lower-case Cyrillic.
        Assert.Matches("^Game/Verse: [а-яё]+$", Line("Game/Verse"));
        Assert.Contains("sound: BtnPlay", Printed());
        Assert.Contains("GA design event: GameStart", Printed());
    }

    [Fact]
    public void EscapeOrBackspaceReleasedQuits()
    {
        int quits = 0;
        // Counts Application.quitting calls; the handler is removed in finally because the event
        // is static and would outlive this test.
        Action onQuit = () => quits++;
        Application.quitting += onQuit;
        try
        {
            Engine.Frame(0);
            Assert.Equal(0, quits);
            // Each frame that releases one of these keys quits once more.
            Engine.Frame(0, KeyCode.Escape);
            Assert.Equal(1, quits);
            Engine.Frame(0, KeyCode.Backspace);
            Assert.Equal(2, quits);
        }
        finally
        {
            Application.quitting -= onQuit;
        }
    }

    [Fact]
    public void RemoteConfigAppliesItsValuesUpToAMistypedKey()
    {
        try
        {
            LoadConfig("{\"AdsDisabled\": true, \"AdsCount\": 2, \"VerseFinishedBonus\": 7.5}");
            Assert.True(Config.AdsDisabled);
            Assert.Equal(2, Config.AdsCount);
            Assert.Equal(7.5f, Config.VerseFinishedBonus);

            // AdsDisabled still applies, but AdsCount given as a string stops the load there, so
            // it and the later VerseFinishedBonus keep their previous values.
            LoadConfig("{\"AdsDisabled\": false, \"AdsCount\": \"3\", \"VerseFinishedBonus\": 9}");
            Assert.False(Config.AdsDisabled);
            Assert.Equal(2, Config.AdsCount);
            Assert.Equal(7.5f, Config.VerseFinishedBonus);

            // No file: the values stay and the game starts.
            Environment.SetEnvironmentVariable("PARSE_CONFIG", "no-such-file.json");
            Engine.Frame(0);
            Assert.Equal(2, Config.AdsCount);
            Assert.NotNull(Line("Menu/Play/Label"));
        }
        finally
        {
            // Restores the default config so later tests start from it.
            LoadDefaultConfig();
        }
    }
}
