/*
 * Walks one race from the main menu through car selection and loading into the Game_shu scene. It
 * then checks the paused guide, and the bike speeding up, steering and slowing down, using Do
 * commands and the text that show returns.
 */
using UnityEngine;
using Xunit;

public class StartTests : PlayerTest
{
    [Fact]
    public void MenuLeadsToARunningRaceThatSpeedsUpSteersAndSlowsDown()
    {
        string menu = Do("show");
        Assert.Contains("MainDlg/play \"play\" [click]", menu);
        Assert.Contains("sound MenuBG volume 1.00 loop", menu);

        string choice = Do("click play", "show");
        Assert.Contains("SelectCarDlg/Gold \"0\"", choice);
        Assert.Contains("SelectCarDlg/MotoName \"Pony\"", choice);
        choice = Do("click RightButtonContainer", "show");
        Assert.Contains("MotoName \"Stallion\"", choice);
        Assert.Contains("LockPanel/Lock \"LOCKED\"", choice);
        Assert.Contains("PriceContainer/Price \"100\"", choice);
        Assert.Contains("MotoName \"Pony\"", Do("wait 1", "click LeftButtonContainer", "wait 1", "show"));

        Assert.Contains("Loading/Message \"Loading...\"", Do("click PlayBtn", "show"));
        Assert.Contains("scene Game_shu", Do("wait 3.2", "show"));

        string guide = Do("show");
        Assert.Contains("Guide/SpeedUpHint", guide);
        Assert.Contains("state Run paused", guide);
        Vector3 held = Game.Instance.myMotoControl.transform.position;
        Do("wait 1");
        // While the guide shows, the state is Run but paused, so the bike's z must stay the same
        // over a second.
        Assert.Equal(held.z, Game.Instance.myMotoControl.transform.position.z);

        // The NPC spacing is pushed to 1e9 and the first item probability to zero before the run
        // moves.
        NpcCarManager.Instance.npcCarIntervalDis = 1e9f;
        ItemManager.Instance.itemGenerateProbabilitys[0] = 0f;
        Do("touch", "wait 3.5");
        Assert.Contains("Guide/JumpHint", Do("show"));
        Do("swipe 0 100", "wait 2");
        MotoControl moto = Game.Instance.myMotoControl;
        Assert.Equal(40f, moto.MotoMoveSpeed);
        Assert.Equal("40KM/H", GameUI.Instance.speedNumLabel.text);
        string distance = GameUI.Instance.distanceNumLabel.text, score = GameUI.Instance.scoreNumLabel.text, time = GameUI.Instance.timeNumLabel.text;
        Do("wait 1");
        Assert.NotEqual(distance, GameUI.Instance.distanceNumLabel.text);
        Assert.NotEqual(score, GameUI.Instance.scoreNumLabel.text);
        Assert.NotEqual(time, GameUI.Instance.timeNumLabel.text);

        Do("tilt 0.5", "wait 0.5");
        Assert.True(moto.transform.position.x > 1f);
        Do("wait 3");
        // Holding the tilt keeps the bike moving sideways, but x stays within roadHalfSize.
        Assert.InRange(moto.transform.position.x, 4f, GameScene.Instance.roadHalfSize);

        Do("tilt 0", "lift", "wait 4");
        // With the tilt reset and the touch lifted, the speed falls back from 40 to 20 within four
        // seconds.
        Assert.Equal(20f, moto.MotoMoveSpeed);
    }
}
