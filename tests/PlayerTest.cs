using System;
using System.Collections.Generic;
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

    /// <summary>
    /// From the main menu to a running race on the stored mount, the first-race guide already seen; tune may
    /// change the scene's data once it has loaded.
    /// </summary>
    protected void StartRace(Action tune = null)
    {
        LocalDB.HasGuide = true;
        Do("click play", "click PlayBtn", "wait 0.5");
        tune?.Invoke();
        Do("wait 3");
        Assert.Equal(Game.GameState.Run, Game.Instance.NowGameState);
    }

    /// <summary>No traffic and no items.</summary>
    protected static void Quiet()
    {
        NpcCarManager.Instance.npcCarIntervalDis = 1e9f;
        ItemManager.Instance.itemGenerateProbabilitys = new List<float> { 0f };
    }

    /// <summary>No traffic; one item of the given type at a time, in the middle lane, where the mount runs.</summary>
    protected static void OnlyItem(ItemControl.ItemType type)
    {
        NpcCarManager.Instance.npcCarIntervalDis = 1e9f;
        ItemManager items = ItemManager.Instance;
        items.itemGenerateProbabilitys = new List<float> { 1f };
        items.npcCarGeneratePosX = new List<float> { 0f };
        items.goldOverObstacleProbability = 0f;
        for (int i = 0; i < items.items.Count; i++)
        {
            ItemManager.Item item = items.items[i];
            item.appearProbablity = item.type == type ? 1f : 0f;
            items.items[i] = item;
        }
    }

    /// <summary>Lets the game run until the condition holds, at most the given seconds.</summary>
    protected bool WaitUntil(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 50 && !condition(); i++) Do("wait 0.02");
        return condition();
    }

    protected static MotoControl Mount { get { return Game.Instance.myMotoControl; } }

    public void Dispose()
    {
        Player.Log = Console.Out;
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }
}
