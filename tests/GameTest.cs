using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine's stand-in holds static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new scene, as the player builds it, and reads what the player would print.
/// </summary>
public abstract class GameTest
{
    protected static readonly string[] Dirs = Enum.GetNames(typeof(GameState.Dir));

    private readonly StringWriter _output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(_output);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Engine.Clear();
        Scene.Build();
    }

    /// <summary>
    /// What was printed so far; the remote config prints from another thread.
    /// </summary>
    protected string Printed()
    {
        lock (Console.Out)
        {
            return _output.ToString();
        }
    }

    /// <summary>
    /// The player's screen line of that graphic, or null where it isn't on screen.
    /// </summary>
    protected static string Line(string path)
    {
        return Program.Screen().Split('\n').FirstOrDefault(l => l == path || l.StartsWith(path + ":") || l.StartsWith(path + " "));
    }

    protected static string Verse()
    {
        return Line("Game/Verse").Substring("Game/Verse: ".Length);
    }

    protected static string Front(string dir)
    {
        var line = Line("Game/" + dir + "0/Letter");
        return line == null ? null : line.Substring(line.IndexOf(": ") + 2);
    }

    protected static void Click(string name)
    {
        Assert.True(Program.Click(name), name + " is not on screen");
    }

    /// <summary>
    /// The line the finger's hint starts from.
    /// </summary>
    protected static string HintedDir()
    {
        var start = ((RectTransform)UnityEngine.Object.FindObjectOfType<Finger>().transform).anchoredPosition;
        if (start.x < 0) return "Left";
        if (start.x > 0) return "Right";
        return start.y > 74 ? "Up" : "Down";
    }

    /// <summary>
    /// Plays a round from the menu until its finish screen shows.
    /// </summary>
    protected static void PlayToFinish()
    {
        Click("Play");
        RunOutTheClock();
    }

    /// <summary>
    /// Lets the round's time run out and the explosion play to the finish screen.
    /// </summary>
    protected static void RunOutTheClock()
    {
        Engine.Frame(Config.StartTime + 1);
        Engine.Frame(1);
    }

    /// <summary>
    /// Fetches this remote config through Config.Load and waits until it is applied.
    /// </summary>
    protected void LoadConfig(string json)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, json);
        Environment.SetEnvironmentVariable("PARSE_CONFIG", path);
        int loaded = Printed().Split("Config file loaded!").Length;
        Config.Load();
        Assert.True(SpinWait.SpinUntil(() => Printed().Split("Config file loaded!").Length > loaded, 5000));
        Environment.SetEnvironmentVariable("PARSE_CONFIG", null);
        File.Delete(path);
    }

    protected void LoadDefaultConfig()
    {
        LoadConfig("{\"AdsDisabled\": false, \"AdsCount\": 5, \"VerseFinishedBonus\": 5}");
    }
}
