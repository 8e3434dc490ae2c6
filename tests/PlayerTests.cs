/*
 * Runs the player's main loop on a background task with scripted console input, then checks the
 * printed menu, the message for an unknown name, a verse line and the game-start analytics event.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// Input that stays open after its lines, so only the program itself can end the run.
    /// </summary>
    private class OpenInput : StringReader
    {
        public OpenInput(string lines) : base(lines)
        {
        }

        public override string ReadLine()
        {
            string line = base.ReadLine();
            // Once the scripted lines run out, reading blocks forever, so the run can only finish
            // by Main returning after Escape.
            if (line == null) Thread.Sleep(Timeout.Infinite);
            return line;
        }
    }

    [Fact]
    public async Task ThePlayerRunsCommandsAndQuitsOnEscape()
    {
        Engine.Clear();
        Console.SetIn(new OpenInput("click Nothing\nclick Play\nkey Escape\n"));

        var run = Task.Run(Program.Main);
        // If Main has not returned within ten seconds, WhenAny yields the delay task instead and
        // the test fails.
        Assert.Same(run, await Task.WhenAny(run, Task.Delay(10000)));

        string printed = Printed();
        Assert.Contains("-- 0.00 s\nMoon\nMenu/Play/Label: Play\n", printed);
        Assert.Contains("nothing named Nothing is on screen", printed);
        Assert.Matches("\nGame/Verse: [а-яё]+\n", printed);
        Assert.Contains("GA design event: GameStart", printed);
    }
}
