/*
 * Tests a round on the game screen. Tapping a line's front cell either takes the verse's next
 * letter, for a point and extra time, or costs time; finishing the word adds a bonus. The tests
 * follow the moon's colours, the explosion when the clock runs out and the move to the finish
 * screen. They also cover the time curves in Config, the hint finger's looping swipe and how cells
 * fade with depth. The constructor starts a round, and the helpers keep their own estimate of the
 * time left, so a test can predict the frame on which the clock runs out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    /// <summary>
    /// Starts at the round's starting time; Frame and Tap adjust it as the game is expected to, so
    /// any frame or tap that bypasses them makes the prediction drift.
    /// </summary>
    private float _left = Config.StartTime;

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts on a freshly begun round.
    /// </summary>
    public RoundTests()
    {
        Engine.Frame(0);
        Click("Play");
    }

    private int Points()
    {
        // Strips the "Game/Scores: " prefix and parses the rest; it fails once the score line is
        // no longer shown, as after the finish screen appears.
        return int.Parse(Line("Game/Scores").Substring("Game/Scores: ".Length));
    }

    /// <summary>
    /// Taps the line, keeping count of the time it should leave; true where the letter was taken.
    /// </summary>
    private bool Tap(string dir)
    {
        int points = Points();
        Click(dir + "0");
        // A take is recognised by the score rising by exactly one.
        bool taken = Points() == points + 1;
        // A take adds the time for the new score, so the first take from 0 points adds
        // GetTrueSymbolTime(1). A miss subtracts the cost for the current time left, e.g. 3 s
        // while more than 10 s remain.
        _left += taken ? Config.GetTrueSymbolTime(points + 1) : -Config.GetFalseSymbolTime(_left);
        return taken;
    }

    /// <summary>
    /// Two lines can show the next letter at their fronts: tries them until one takes it.
    /// </summary>
    private void TakeNext()
    {
        string verse = Verse();
        // Taken letters are capitalised, so the count of capitals is the index of the next letter:
        // after two takes it reads index 2.
        string next = char.ToUpper(verse[verse.Count(char.IsUpper)]).ToString();
        // ToList fixes the candidate lines before tapping, since a tap changes the fronts.
        foreach (var dir in Dirs.Where(d => Front(d) == next).ToList())
        {
            if (Tap(dir)) return;
        }
        Assert.Fail("no line takes " + next);
    }

    private void Frame(float seconds)
    {
        _left -= seconds;
        Engine.Frame(seconds);
    }

    [Fact]
    public void TapsTakeLettersOrCostTimeAndAWordBringsItsBonus()
    {
        Frame(5.1f);
        Assert.Equal("Moon yellow", Line("Moon"));

        string dir = HintedDir();
        string word = Verse();
        // Null if nothing sits one deep; after the take this letter should move to the front
        // without its 0.7 depth fade marker.
        string behind = Line("Game/" + dir + "1/Letter");
        Assert.True(Tap(dir));
        Assert.Equal("Game/Scores: 1", Line("Game/Scores"));
        Assert.Equal(word.Substring(0, 1).ToUpper() + word.Substring(1), Verse());
        Assert.Equal(behind == null ? null : behind.Replace(dir + "1", dir + "0").Replace(" (0.7)", ""), Line("Game/" + dir + "0/Letter"));
        Assert.Contains("sound: True", Printed());
        Frame(0);
        // The moon follows the time left: the taken letter's time clears the yellow, and the miss
        // below brings it back.
        Assert.Equal("Moon", Line("Moon"));

        string next = char.ToUpper(word[1]).ToString();
        // Any line whose front is not the next letter, so the tap must miss.
        string wrong = Dirs.First(d => Front(d) != next);
        Assert.False(Tap(wrong));
        Assert.Equal("Game/" + wrong + "0 red", Line("Game/" + wrong + "0"));
        Assert.Contains("sound: False", Printed());
        Frame(0);
        Assert.Equal("Moon yellow", Line("Moon"));
        // The red mark on the missed cell is gone within 0.3 s.
        Frame(0.3f);
        Assert.Equal("Game/" + wrong + "0", Line("Game/" + wrong + "0"));

        while (Points() < word.Length) TakeNext();
        // The word's bonus is mirrored into the estimate; a verse with no Cyrillic capitals means
        // a new verse has started.
        _left += Config.VerseFinishedBonus;
        Assert.DoesNotMatch("[А-ЯЁ]", Verse());

        // With the estimate in step, stopping 0.05 s short shows no explosion and 0.05 s past it
        // shows one.
        Frame(_left - 0.05f);
        Assert.Null(Line("Explosion"));
        Frame(0.1f);
        Assert.NotNull(Line("Explosion"));
    }

    [Fact]
    public void TheFingerHintsTheFirstLetterUntilItIsTaken()
    {
        string dir = HintedDir();
        Assert.NotNull(Line("Game/Finger"));
        Assert.Equal(Verse().Substring(0, 1).ToUpper(), Front(dir));

        Click(dir + "0");

        Assert.Equal("Game/Scores: 1", Line("Game/Scores"));
        Assert.Null(Line("Game/Finger"));
    }

    [Fact]
    public void TheClockTurnsTheMoonThenEndsTheRoundOnTheFinishScreen()
    {
        PlayerPrefs.SetInt("best", 0);
        Click(HintedDir() + "0");
        // Lower-cased to match the finish screen, which shows the verse without capitals.
        string word = Verse().ToLower();

        Frame(5.81f);
        Assert.Equal("Moon yellow", Line("Moon"));
        Frame(5);
        Assert.Equal("Moon red", Line("Moon"));
        Frame(5);
        Assert.NotNull(Line("Explosion"));
        Assert.Contains("sound: Explosion", Printed());
        Assert.Contains("GA design event: GameOver = 1", Printed());
        // Taps after the clock runs out score nothing.
        foreach (var dir in Dirs) Click(dir + "0");
        Assert.Equal("Game/Scores: 1", Line("Game/Scores"));

        // Half a second after the explosion the finish screen replaces the game and raises the
        // best from 0 to 1.
        Frame(0.5f);
        Assert.Null(Line("Game/Scores"));
        Assert.Equal("Finish/Scores: 1", Line("Finish/Scores"));
        Assert.Equal("Finish/Verse: " + word, Line("Finish/Verse"));
        Assert.Equal("Finish/Best: Best: 1", Line("Finish/Best"));
        Frame(0.5f);
        Assert.Null(Line("Explosion"));
    }

    [Fact]
    public void MistakesCostLessTimeAsTimeRunsOut()
    {
        // The miss cost steps down with time left: above 10 s it is 3, exactly 10 gives 2, 5 gives
        // 1, 1 gives 0.5 and 0 costs nothing.
        Assert.Equal(3, Config.GetFalseSymbolTime(10.01f));
        Assert.Equal(2, Config.GetFalseSymbolTime(10));
        Assert.Equal(1, Config.GetFalseSymbolTime(5));
        Assert.Equal(0.5f, Config.GetFalseSymbolTime(1));
        Assert.Equal(0, Config.GetFalseSymbolTime(0));
    }

    [Fact]
    public void LettersGiveLessTimeAsPointsRise()
    {
        // The letter time drops past 50 and 100 points: 0.8 up to 50, 0.5 from 51 to 100, 0.3
        // above.
        Assert.Equal(0.8f, Config.GetTrueSymbolTime(50));
        Assert.Equal(0.5f, Config.GetTrueSymbolTime(51));
        Assert.Equal(0.5f, Config.GetTrueSymbolTime(100));
        Assert.Equal(0.3f, Config.GetTrueSymbolTime(101));
    }

    [Fact]
    public void TheFingerLoopsItsSwipe()
    {
        var finger = Object.FindObjectOfType<Finger>();
        var position = (RectTransform)finger.transform;
        // One cycle: x is -200 at 0.3 s and about -100 with the circle shown by 0.85 s. The circle
        // hides by 1.35 s, x is back at -200 by 1.85 s, and the swipe then repeats.
        finger.Play(GameState.Dir.Left);

        Engine.Frame(0.3f);
        Assert.Equal(-200, position.anchoredPosition.x);
        Assert.Null(Line("Game/Finger/Circle"));
        Engine.Frame(0.55f);
        Assert.Equal(-100, position.anchoredPosition.x, 3);
        Assert.NotNull(Line("Game/Finger/Circle"));
        Engine.Frame(0.5f);
        Assert.Null(Line("Game/Finger/Circle"));
        Engine.Frame(0.5f);
        Assert.Equal(-200, position.anchoredPosition.x);
        Engine.Frame(0.85f);
        Assert.Equal(-100, position.anchoredPosition.x, 3);
    }

    [Fact]
    public void ACellFadesWithItsDepth()
    {
        var cell = Object.FindObjectOfType<Cell>();
        cell.SetTextVisibie(true);
        cell.SetChar('ж');

        // Depth sets the letter's alpha: 1 gives 0.7, 2 gives 0.05 and 3 hides it; the letter is
        // shown upper-case.
        cell.SetPos(1);
        Assert.Equal("Game/Left0/Letter: Ж (0.7)", Line("Game/Left0/Letter"));
        cell.SetPos(2);
        Assert.Equal("Game/Left0/Letter: Ж (0.05)", Line("Game/Left0/Letter"));
        cell.SetPos(3);
        Assert.Equal("Game/Left0/Letter: Ж (0)", Line("Game/Left0/Letter"));
    }
}
