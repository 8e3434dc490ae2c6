/*
 * Tests the finish screen that follows a round whose clock has run out. They check its score, best
 * and verse lines under the system language, the sound toggle, and the restart, share and menu
 * buttons. They also check how interstitial ads are counted across finishes. Each test starts the
 * game with a zero-length frame, clicks through buttons, and reads the displayed lines and the
 * printed log.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FinishTests : GameTest
{
    [Fact]
    public void TheFinishScreenShowsTheRoundAndTheBestInTheSystemsLanguage()
    {
        // LANG must be set before the first frame for the best label below to come out in Russian
        // rather than the English "Best:" seen in the round tests.
        Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
        // The round below scores 0, so the stored best of 3 is what the finish screen shows.
        PlayerPrefs.SetInt("best", 3);
        Engine.Frame(0);
        Click("Play");
        // Captured before the clock runs out; no letter is taken, so the verse stays all
        // lower-case and should reappear unchanged on the finish screen.
        string word = Verse();

        RunOutTheClock();

        Assert.Equal("Finish/Best: Рекорд: 3", Line("Finish/Best"));
        Assert.Equal("Finish/Scores: 0", Line("Finish/Scores"));
        Assert.Equal("Finish/Verse: " + word, Line("Finish/Verse"));
        // Sound starts on, so only the SoundOn label is expected, and the game screen's moon is
        // gone.
        Assert.NotNull(Line("Finish/SoundOn/Label"));
        Assert.Null(Line("Finish/SoundOff/Label"));
        Assert.Null(Line("Moon"));
    }

    [Fact]
    public void TheFinishButtonsWork()
    {
        // The round scores 0, so the best stays 4, which is the number the share text below
        // expects.
        PlayerPrefs.SetInt("best", 4);
        Engine.Frame(0);
        PlayToFinish();

        // Clicking SoundOn turns sound off, which swaps the visible label to SoundOff.
        Click("SoundOn");
        Assert.Null(Line("Finish/SoundOn/Label"));
        Assert.NotNull(Line("Finish/SoundOff/Label"));
        Click("Restart");
        // Sound is off at this point, so the restart click should print no button sound.
        Assert.DoesNotContain("sound: BtnRestart", Printed());
        Assert.Equal("Moon", Line("Moon"));
        Assert.Equal("Game/Scores: 0", Line("Game/Scores"));
        Assert.Null(Line("Finish/Scores"));

        RunOutTheClock();
        // The sound-off choice outlives the restart and carries into the next finish screen.
        Assert.NotNull(Line("Finish/SoundOff/Label"));
        Click("SoundOff");
        Assert.NotNull(Line("Finish/SoundOn/Label"));
        Assert.Null(Line("Finish/SoundOff/Label"));

        // Each share button should print an "open URL" line holding this same escaped text under
        // its own query parameter.
        string share = Uri.EscapeDataString("My best score is 4! Can you beat it?");
        Click("Fb");
        Assert.Contains("open URL: https://www.facebook.com/sharer/sharer.php?quote=" + share, Printed());
        Click("Tw");
        Assert.Contains("open URL: https://twitter.com/intent/tweet?text=" + share, Printed());
        Click("Vk");
        Assert.Contains("open URL: https://vk.com/share.php?title=" + share, Printed());

        Click("Menu");
        // Sound was switched back on just above, so the menu click is heard again.
        Assert.Contains("sound: BtnMenu", Printed());
        Assert.NotNull(Line("Menu/Play/Label"));
        Assert.Null(Line("Finish/Scores"));
    }

    [Fact]
    public void AnInterstitialComesAfterAdsCountFinishesWhileAdsAreOn()
    {
        Engine.Frame(0);
        try
        {
            // Ads are on with AdsCount 1, and the assertions pin how many "interstitial shown"
            // lines appear over successive finishes.
            LoadConfig("{\"AdsDisabled\": false, \"AdsCount\": 1, \"VerseFinishedBonus\": 5}");
            PlayToFinish();
            Click("Menu");
            PlayToFinish();
            Assert.Single(Regex.Matches(Printed(), "interstitial shown"));
            Click("Menu");
            PlayToFinish();
            Click("Menu");

            LoadConfig("{\"AdsDisabled\": true, \"AdsCount\": 1, \"VerseFinishedBonus\": 5}");
            PlayToFinish();
            // While AdsDisabled is true, the finish prints the disabled notice.
            Assert.Contains("Ads is disabled!", Printed());
            Click("Menu");

            LoadConfig("{\"AdsDisabled\": false, \"AdsCount\": 1, \"VerseFinishedBonus\": 5}");
            PlayToFinish();
            Assert.Single(Regex.Matches(Printed(), "interstitial shown"));
            Click("Menu");
            PlayToFinish();
            Assert.Equal(2, Regex.Matches(Printed(), "interstitial shown").Count);
        }
        finally
        {
            // Restores the default config so later tests do not inherit these ad settings.
            LoadDefaultConfig();
        }
    }
}
