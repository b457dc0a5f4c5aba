using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh, as the example does, from its own empty PlayerPrefs folder, and
/// plays it with the example's commands.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter log = new StringWriter();

    protected PlayerTest()
    {
        Player.Log = log;
        Host.Boot(data);
    }

    /// <summary>Runs the commands; returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        var output = new StringWriter();
        foreach (string command in commands) Host.Exec(command, output);
        return output.ToString();
    }

    /// <summary>Quits and starts the program again on the same saved data.</summary>
    protected void Restart()
    {
        Do("quit");
        Host.Boot(data);
    }

    /// <summary>From the main menu to a running race on the stored mount, past the first-race guide.</summary>
    protected void StartRace()
    {
        Do("click play", "click PlayBtn", "wait 3.5");
        if (GameObject.Find("GameDlg/Guide") != null) Do("touch", "lift");
        Assert.Equal(Game.GameState.Run, Game.Instance.NowGameState);
    }

    public void Dispose()
    {
        Player.Log = Console.Out;
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }
}
