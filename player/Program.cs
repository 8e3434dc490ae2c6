using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's player in a terminal: builds the scene and runs its frames in real time, taking a
/// command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Scene.Build();

        var commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        var keys = new List<KeyCode>();
        float last = 0;
        string shown = null;
        bool ended = false;
        while (!quit && !ended)
        {
            float now = (float)clock.Elapsed.TotalSeconds;
            Engine.Frame(now - last, keys.ToArray());
            last = now;
            keys.Clear();

            string texts = Texts();
            if (texts != shown) Console.Write(Screen());
            shown = texts;

            // The end of the input quits once every command before it has had its frame.
            ended = commands.IsCompleted;
            string command;
            while (commands.TryTake(out command))
            {
                Command(command, keys);
                shown = Texts();
            }

            Thread.Sleep(1000 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30));
        }
    }

    /// <summary>
    /// Clicks the button of that name on an object active in the hierarchy; false where none is.
    /// </summary>
    public static bool Click(string name)
    {
        var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
        if (button == null) return false;
        button.onClick.Invoke();
        return true;
    }

    /// <summary>
    /// A line for each enabled graphic on screen: its path, a text's words, an image's colour where
    /// it isn't white, and the alpha where it is below 1.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder("-- " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s\n");
        foreach (var graphic in UnityEngine.Object.FindObjectsOfType<Graphic>().Where(g => g.enabled))
        {
            screen.Append(Path(graphic.transform));
            var text = graphic as Text;
            if (text != null) screen.Append(": ").Append(text.text);
            else if (graphic.color.ToString() != "white") screen.Append(' ').Append(graphic.color);
            if (graphic.color.a < 1) screen.Append(" (").Append(graphic.color.a.ToString("0.##", CultureInfo.InvariantCulture)).Append(')');
            screen.Append('\n');
        }
        return screen.ToString();
    }

    private static string Texts()
    {
        return string.Join("\n", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => t.text));
    }

    private static string Path(Transform transform)
    {
        return transform.parent == null ? transform.gameObject.name : Path(transform.parent) + "/" + transform.gameObject.name;
    }

    private static void Command(string line, List<KeyCode> keys)
    {
        var words = line.Trim().Split(' ', 2);
        KeyCode key;
        if (words[0] == "click" && words.Length == 2)
        {
            if (!Click(words[1])) Console.WriteLine("nothing named " + words[1] + " is on screen");
        }
        else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out key))
        {
            keys.Add(key);
        }
        else if (words[0].Length > 0)
        {
            Console.WriteLine("commands: click NAME, key Escape, key Backspace; an empty line shows the screen");
        }
        Console.Write(Screen());
    }
}
