/*
 * Drives the race scene through the shared command helpers, and each class covers one part of it:
 * countdown, guide, driving and road; traffic and items; goals, bonus mode, running out of time,
 * crashes with the continue offer, and game over; pause and sound. Most tests begin with
 * StartRace, whose tune callback runs after the scene has loaded but before the countdown ends.
 * Inside that callback, Quiet or OnlyItem rewrite the manager fields so that only the traffic or
 * item under test appears. WaitUntil then moves time forward in 0.02-second steps until a
 * condition holds or its time limit runs out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of Game_shu, played with the example's commands.
/// </summary>
public class RaceTests : PlayerTest
{
    /// <summary>
    /// The race starts without StartRace, so the first-race guide has not yet been marked as seen.
    /// </summary>
    [Fact]
    public void CountdownShowsItsNumbersInTurnAndOnlyTheFirstRaceEverHasTheGuide()
    {
        // Each number holds about a second: 3 at 0.4 s, 2 after another 0.9, and 1 after another
        // 0.9.
        Do("click play", "click PlayBtn", "wait 0.4");
        Assert.Contains("CountDown/Num3 \"3\"", Do("show"));
        Assert.Contains("CountDown/Num2 \"2\"", Do("wait 0.9", "show"));
        Assert.Contains("CountDown/Num1 \"1\"", Do("wait 0.9", "show"));
        Assert.Equal(Game.GameState.Countdown, Game.Instance.NowGameState);
        // When the countdown ends on a first race, the game enters Run but pauses under the
        // speed-up hint. A touch lets it go on, and after 3.5 s the jump hint pauses it again
        // until an upward swipe.
        string guide = Do("wait 1", "show");
        Assert.Contains("state Run paused", guide);
        Assert.Contains("Guide/SpeedUpHint", guide);
        string jump = Do("touch", "wait 3.5", "show");
        Assert.Contains("state Run paused", jump);
        Assert.Contains("Guide/JumpHint", jump);
        Do("swipe 0 100", "wait 0.1");
        Assert.False(Global.m_gamePause);
        Assert.DoesNotContain("Guide", Do("show"));

        // The reboot shows that the guide was stored as seen, so the same path runs straight into
        // an unpaused race.
        Restart();
        Do("click play", "click PlayBtn", "wait 3.5");
        Assert.DoesNotContain("Guide", Do("show"));
        Assert.False(Global.m_gamePause);
        Assert.Equal(Game.GameState.Run, Game.Instance.NowGameState);
    }

    [Fact]
    public void DrivingSpeedsUpBrakesSteersWithTheSensorSettingAndTheCameraAndHudFollow()
    {
        // Four seconds of holding reach the top speed of 40, widen the camera's field of view past
        // 65, and leave the camera more than 6 behind.
        StartRace(Quiet);
        Camera camera = Camera.main;
        Do("touch", "wait 4");
        Assert.Equal(40f, Mount.MotoMoveSpeed);
        Assert.True(camera.fieldOfView > 65f);
        Assert.True(camera.transform.position.z < Mount.transform.position.z - 6f);
        // The score label is the truncated kilometres × 375, and the distance label uses two
        // decimals. For example, 200 m gives 0.2 × 375 = 75 and "0.20KM".
        float km = Game.Instance.myMotoDriveDistance / 1000f;
        Assert.Equal(((int)(km * 375)).ToString(), GameUI.Instance.scoreNumLabel.text);
        Assert.Equal(km.ToString("N2") + "KM", GameUI.Instance.distanceNumLabel.text);

        // Both losses are measured over half a second from 40: first only letting go, then holding
        // SpeedDown. Braking must lose more than twice as much.
        Do("lift", "wait 0.5");
        float coasting = 40f - Mount.MotoMoveSpeed;
        Do("touch", "wait 2", "lift", "press SpeedDown", "wait 0.5");
        float braking = 40f - Mount.MotoMoveSpeed;
        Assert.True(braking > 2 * coasting);
        Do("release SpeedDown", "wait 2");
        // With nothing held, the speed settles at 20.
        Assert.Equal(20f, Mount.MotoMoveSpeed);

        // The tilt stays set. At the default sensor setting of 0.5, half a second of tilt moves
        // the mount by half. A setting of 1 should then move it about twice as far, so a first
        // move of 0.3 expects between 0.54 and 0.66.
        float x = Mount.transform.position.x;
        Do("tilt 0.1", "wait 0.5");
        float half = Mount.transform.position.x - x;
        LocalDB.gravitySensor = 1f;
        x = Mount.transform.position.x;
        Do("wait 0.5");
        Assert.InRange(Mount.transform.position.x - x, 1.8f * half, 2.2f * half);
        Do("tilt -0.5", "wait 1");
        Assert.True(Mount.transform.position.x < 0);
    }

    [Fact]
    public void RoadPiecesKeepComingAheadAndACheckpointStandsWhereTheGoalEnds()
    {
        // The first checkpoint stands at z 300.
        StartRace(Quiet);
        Transform scene = GameScene.Instance.transform;
        Transform checkPoint = Enumerable.Range(0, scene.childCount).Select(scene.GetChild).First(t => t.name.StartsWith("CheckPoint") && t.gameObject.activeSelf);
        Assert.Equal(300f, checkPoint.position.z);
        Do("touch");
        // Every five seconds exactly two road pieces exist. One starts at or behind the mount, and
        // one reaches more than 60 past it.
        for (int i = 0; i < 3; i++)
        {
            Do("wait 5");
            SceneObject[] road = GameScene.Instance.GetComponentsInChildren<SceneObject>();
            float z = Mount.transform.position.z;
            Assert.Equal(2, road.Length);
            Assert.Contains(road, r => r.transform.position.z <= z);
            Assert.Contains(road, r => r.transform.position.z + r.sceneLength > z + 60f);
        }
    }
}

/// <summary>
/// Item tests pick one item type with OnlyItem inside StartRace's callback. Traffic tests set
/// NpcCarManager's lanes and spacing there as well.
/// </summary>
public class TrafficAndItemTests : PlayerTest
{
    private static NpcCarControl[] Cars { get { return NpcCarManager.Instance.GetComponentsInChildren<NpcCarControl>(); } }

    private static ItemControl[] Items(ItemControl.ItemType type)
    {
        return ItemManager.Instance.GetComponentsInChildren<ItemControl>().Where(i => i.itemType == type).ToArray();
    }

    [Fact]
    public void CarsStartAheadInTheirLaneRunAtBaseSpeedJumpObstaclesAndGoBackToThePool()
    {
        // Obstacles and cars share lane 3, with a car every 55, so the cars meet obstacles and the
        // mount in lane 0 meets neither.
        StartRace(() =>
        {
            OnlyItem(ItemControl.ItemType.Obstacle);
            ItemManager.Instance.npcCarGeneratePosX[0] = 3f;
            NpcCarManager.Instance.npcCarGeneratePosX = new System.Collections.Generic.List<float> { 3f };
            NpcCarManager.Instance.npcCarIntervalDis = 55f;
        });
        Assert.True(WaitUntil(() => Cars.Length > 0, 10));
        NpcCarControl car = Cars[0];
        Assert.Equal(3f, car.transform.position.x);
        // A new car appears about 60 ahead of the mount.
        Assert.InRange(car.transform.position.z - Mount.transform.position.z, 59f, 61f);
        float z = car.transform.position.z, highest = 0;
        // The wait only tracks the highest point reached, so it normally runs its full second. In
        // that second the car covers its type's baseSpeed, give or take 0.5.
        WaitUntil(() => (highest = System.Math.Max(highest, car.transform.position.y)) < 0, 1);
        Assert.Equal(Global.Instance.npcCars[car.npcCarType].baseSpeed, car.transform.position.z - z, 0.5f);
        // Tracking goes on until the car drops below zero or is deactivated back into the pool.
        // Rising above 1 shows it jumped an obstacle, and it ends behind the mount.
        Assert.True(WaitUntil(() => (highest = System.Math.Max(highest, car.transform.position.y)) < 0 || !car.gameObject.activeSelf, 20));
        Assert.True(highest > 1f);
        Assert.True(car.transform.position.z < Mount.transform.position.z);
    }

    [Fact]
    public void GoldRowsPayTheirRewardIntoTheRaceGold()
    {
        // The pickup effect is set to null to show that collecting coins without it raises no
        // NullReferenceException.
        StartRace(() =>
        {
            OnlyItem(ItemControl.ItemType.Gold);
            Mount.fxCoin.pickupFX = null;
        });
        Assert.True(WaitUntil(() => Game.Instance.gold >= 5, 15));
        Assert.Equal(Game.Instance.gold.ToString(), GameUI.Instance.goldNumLabel.text);
        Assert.DoesNotContain("NullReferenceException", log.ToString());

        // Rows of 4 from 15 coins, coming faster than they pass: a fourth row must not take the items after
        // the coins in the pool.
        ItemManager.Instance.rowGoldNum = 4;
        ItemManager.Instance.itemGenerateIntervalDis = 10f;
        // Rows in lane 3 pass beside the mount and are not collected, so they stay active and the
        // pool of coins runs low.
        ItemManager.Instance.npcCarGeneratePosX[0] = 3f;
        Assert.True(WaitUntil(() => Items(ItemControl.ItemType.Gold).Length >= 12, 5));
        Assert.False(WaitUntil(() => ItemManager.Instance.activeItems.Any(i => i.itemType != ItemControl.ItemType.Gold), 5));
    }

    [Fact]
    public void GoldArchesOverAnObstacle()
    {
        // With the probability at 1, every obstacle in lane 3 gets a coin arch.
        StartRace(() =>
        {
            OnlyItem(ItemControl.ItemType.Obstacle);
            ItemManager.Instance.goldOverObstacleProbability = 1f;
            ItemManager.Instance.npcCarGeneratePosX[0] = 3f;
        });
        Assert.True(WaitUntil(() => Items(ItemControl.ItemType.Gold).Length == 5, 10));
        float[] heights = Items(ItemControl.ItemType.Gold).OrderBy(i => i.transform.position.z).Select(i => i.transform.position.y).ToArray();
        // Five coins rise by 0.75 to a peak of 2.5 and fall back the same way, all in the
        // obstacle's lane.
        Assert.Equal(new[] { 1f, 1.75f, 2.5f, 1.75f, 1f }, heights);
        Assert.All(Items(ItemControl.ItemType.Gold), i => Assert.Equal(3f, i.transform.position.x));
    }

    [Fact]
    public void AMagnetPullsNearCoinsFromAnotherLaneIn()
    {
        // Coins in lane 3 pass behind the mount uncollected, which the zero race gold confirms.
        // After the magnet's effect shows, coins in that same lane are collected.
        StartRace(() => OnlyItem(ItemControl.ItemType.Gold));
        ItemManager.Instance.npcCarGeneratePosX[0] = 3f;
        Assert.True(WaitUntil(() => ItemManager.Instance.activeItems.Any(i => i.transform.position.z < Mount.transform.position.z), 15));
        Assert.Equal(0f, Game.Instance.gold);
        OnlyItem(ItemControl.ItemType.Magnet);
        Mount.fxMagnet.pickupFX = null;
        Assert.True(WaitUntil(() => Mount.fxMagnet.stayFX.gameObject.activeSelf, 10));
        OnlyItem(ItemControl.ItemType.Gold);
        ItemManager.Instance.npcCarGeneratePosX[0] = 3f;
        Assert.True(WaitUntil(() => Game.Instance.gold > 0, 5));
    }

    [Fact]
    public void AShieldTakesOneHitAndTheNextCrashes()
    {
        // The effects are set to null so the shield's pickup and breaking run without them.
        StartRace(() =>
        {
            OnlyItem(ItemControl.ItemType.Shield);
            Mount.fxShield.pickupFX = null;
            Mount.fxShield.breakFX = null;
        });
        Assert.True(WaitUntil(() => Mount.fxShield.stayFX.gameObject.activeSelf, 12));
        OnlyItem(ItemControl.ItemType.Obstacle);
        // The first obstacle passes behind the mount and the race is still running, so the shield
        // absorbed it. The next obstacle starts the death animation.
        Assert.True(WaitUntil(() => Items(ItemControl.ItemType.Obstacle).Any(o => o.transform.position.z < Mount.transform.position.z), 5));
        Assert.Equal(Game.GameState.Run, Game.Instance.NowGameState);
        Assert.True(WaitUntil(() => Game.Instance.NowGameState != Game.GameState.Run, 5));
        Assert.Equal(Game.GameState.PlayDeathAnimation, Game.Instance.NowGameState);
        Assert.DoesNotContain("NullReferenceException", log.ToString());
    }

    [Theory]
    [InlineData(ItemControl.ItemType.Bomb)]
    [InlineData(ItemControl.ItemType.Obstacle)]
    public void BombsAndObstaclesCrashTheMount(ItemControl.ItemType type)
    {
        // With only bombs or only obstacles in the mount's lane, a crash comes within 15 seconds.
        StartRace(() => OnlyItem(type));
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.PlayDeathAnimation, 15));
    }

    [Fact]
    public void TimeItemsGiveGoalTimeBack()
    {
        // Time pickups keep the remaining goal time above 15 after 12 seconds of racing.
        StartRace(() => OnlyItem(ItemControl.ItemType.Time));
        Do("wait 12");
        Assert.True(GameUI.Instance.GameUITimeLeftNum > 15f);
    }

    [Fact]
    public void EnergyFillsTheSkillAndTheJumpHighSkillLengthensTheJumps()
    {
        // With no items, 100 steps of 0.02 s show ordinary jumps peaking between 1 and 1.3. Energy
        // pickups later bring a jump above 2.
        StartRace(Quiet);
        float highest = 0;
        for (int i = 0; i < 100; i++) { Do("wait 0.02"); highest = System.Math.Max(highest, Mount.transform.position.y); }
        Assert.InRange(highest, 1f, 1.3f);
        OnlyItem(ItemControl.ItemType.Energy);
        Assert.True(WaitUntil(() => Items(ItemControl.ItemType.Energy).Length > 0, 10));
        Assert.True(WaitUntil(() => Mount.transform.position.y > 2f, 8));
    }

    [Fact]
    public void TheSmilodonItemChangesTheMount()
    {
        // The Smilodon item replaces the mount with one named Smilodon, whose minimum speed is 30
        // and which covers more than 5 in a second.
        StartRace(() => OnlyItem(ItemControl.ItemType.SmilodonChange));
        Assert.True(WaitUntil(() => Mount.name.StartsWith("Smilodon"), 15));
        Assert.Equal(30f, Mount.minMotoSpeed);
        Assert.True(Mount.gameObject.activeSelf);
        float z = Mount.transform.position.z;
        Do("wait 1");
        Assert.True(Mount.transform.position.z > z + 5f);
        // Restarting from pause removes the Smilodon clone and brings back the mount named MyMoto.
        Do("click Pause", "wait 0.5", "click Restart");
        Assert.Null(GameObject.Find("Smilodon(Clone)"));
        Assert.Equal("MyMoto", Mount.name);
    }
}

public class GoalAndEndingTests : PlayerTest
{
    /// <summary>
    /// Every goal needs only 100 of distance, with no traffic and no items.
    /// </summary>
    private static void ShortGoals()
    {
        Quiet();
        foreach (Global.Goal goal in Global.Instance.goal) goal.distance = 100;
    }

    /// <summary>
    /// Returns only the active checkpoints among the scene's direct children.
    /// </summary>
    private static Transform[] CheckPoints()
    {
        Transform scene = GameScene.Instance.transform;
        return Enumerable.Range(0, scene.childCount).Select(scene.GetChild).Where(t => t.name.StartsWith("CheckPoint") && t.gameObject.activeSelf).ToArray();
    }

    [Fact]
    public void GoalsLeadToTheBonusModeWhoseGoldCarDropsItemsThenTheRaceGoesOn()
    {
        StartRace(ShortGoals);
        Do("touch");
        // After the first 100, the race stays in Run and the next checkpoint already stands more
        // than 90 ahead.
        Assert.True(WaitUntil(() => Mount.transform.position.z > 100f, 8));
        Assert.Equal(Game.GameState.Run, Game.Instance.NowGameState);
        Assert.Contains(CheckPoints(), c => c.position.z > Mount.transform.position.z + 90f);

        // Once the goals for the bonus mode are met, the game waits about five seconds. During
        // that time the bonus label blinks green and back within half a second each way.
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.WaitSpecialModel, 5));
        UILabel bonus = GameUI.Instance.rewardTimeTransform.GetComponent<UILabel>();
        Assert.True(bonus.gameObject.activeInHierarchy);
        Assert.True(WaitUntil(() => bonus.color == Color.green, 0.5f));
        Assert.True(WaitUntil(() => bonus.color != Color.green, 0.5f));
        Do("wait 4");
        Assert.Equal(Game.GameState.WaitSpecialModel, Game.Instance.NowGameState);

        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.SpecialModel, 1));
        // The gold car is ahead of the mount, and within one bonus period the race gold rises by
        // at least 10.
        GameObject goldCar = NpcCarManager.Instance.npcGoldCar;
        Assert.True(goldCar.activeSelf);
        Assert.True(goldCar.transform.position.z > Mount.transform.position.z);
        float gold = Game.Instance.gold;
        Assert.True(WaitUntil(() => Game.Instance.gold >= gold + 10, Mount.specialModelTime));

        // When the bonus ends the race returns to Run, hides the gold car, and sets a checkpoint
        // more than 90 ahead.
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.Run, Mount.specialModelTime));
        Assert.False(goldCar.activeSelf);
        Assert.Contains(CheckPoints(), c => c.position.z > Mount.transform.position.z + 90f);
    }

    [Fact]
    public void WhenTheGoalTimeRunsOutTheMountStopsAndTheContinueOfferOpens()
    {
        // A 3-second goal time runs out first. The mount slows under "TIME OUT", and once it stops
        // at 0 the game is over with the continue offer shown.
        StartRace(() => { Quiet(); Global.Instance.goal[0].time = 3f; });
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.TimeOut, 3));
        Assert.Contains("GameUI/TimeOut \"TIME OUT\"", Do("show"));
        float speed = Mount.MotoMoveSpeed;
        Do("wait 0.2");
        Assert.True(Mount.MotoMoveSpeed < speed);
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.Over, 3));
        Assert.Equal(0f, Mount.MotoMoveSpeed);
        Assert.Contains("WatchAdDlg/confirmBtn", Do("show"));
    }

    /// <summary>Cars in the mount's lane, with nothing else on the road.</summary>
    private void CrashIntoACar()
    {
        // Puts a car every 40 in lane 0.
        NpcCarManager.Instance.npcCarIntervalDis = 40f;
        NpcCarManager.Instance.npcCarGeneratePosX = new System.Collections.Generic.List<float> { 0f };
        WaitForTheContinueOffer();
    }

    /// <summary>
    /// A crash enters the death state and plays the mount's death animation. Within 2 s the game is
    /// over and the continue offer opens.
    /// </summary>
    private void WaitForTheContinueOffer()
    {
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.PlayDeathAnimation, 15));
        Assert.True(Mount.GetComponent<Animation>().IsPlaying(Mount.deathAnimation));
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.Over, 2));
        Assert.Contains("WatchAdDlg/confirmBtn", Do("show"));
    }

    [Fact]
    public void ACrashPlaysTheDeathAndAWatchedVideoContinuesWithFullTimeAndAFlashingMount()
    {
        // A free-gold video offered in the menu and not watched to the end.
        Do("click play", "click RightButtonContainer", "wait 1", "click BuyBtn", "click confirmBtn", "wait 0.5", "click LeftButtonContainer", "wait 1");
        // The first goal is set to 1000, so a car, not the goal, ends the run. Shake is on so the
        // camera check covers a shaking camera.
        StartRace(() => { ShortGoals(); Global.Instance.goal[0].distance = 1000; Game.Instance.cameraSet.shake = true; });
        CrashIntoACar();
        float z = Mount.transform.position.z;
        // The camera stays within 20 behind the crashed mount.
        Assert.InRange(Camera.main.transform.position.z, z - 20f, z);
        Do("click confirmBtn");
        Assert.Contains("[RiseSdk] ShowRewardAd", log.ToString());
        Assert.Equal(Game.GameState.Over, Game.Instance.NowGameState);

        // Traffic is stopped so the continued race does not crash again.
        NpcCarManager.Instance.npcCarIntervalDis = 1e9f;
        // The reward restarts the race without touching the stored gold, and with the full 20 s
        // goal time. The earlier menu video receives no credit.
        Do("reward 50");
        Assert.Equal(Game.GameState.Run, Game.Instance.NowGameState);
        Assert.Equal(0, LocalDB.gold);
        Assert.Equal(20f, GameUI.Instance.GameUITimeLeftNum, 0.1f);
        Assert.InRange(Mount.transform.position.z, z - 3f, z);
        // The continued mount starts at most 3 back from the crash and flashes by hiding its Body
        // within half a second. It shows again after 1.5 s, by which point it has moved more than
        // 10 ahead.
        Assert.True(WaitUntil(() => !Mount.transform.Find("Body").gameObject.activeSelf, 0.5f));
        Do("wait 1.5");
        Assert.True(Mount.transform.Find("Body").gameObject.activeSelf);
        Assert.True(Mount.transform.position.z > z + 10f);
        Assert.DoesNotContain("WatchAdDlg", Do("show"));
    }

    [Fact]
    public void AContinueInTheBonusModeGoesBackToIt()
    {
        // One goal of 100 is enough for the bonus mode, and bombs make sure a crash comes while
        // the game is waiting for it.
        StartRace(() =>
        {
            OnlyItem(ItemControl.ItemType.Bomb);
            Global.Instance.goal[0].distance = 100;
            Global.Instance.goalNumToSpecialModel = 1;
        });
        Do("touch");
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.WaitSpecialModel, 10));
        WaitForTheContinueOffer();
        Do("click confirmBtn", "reward 10");
        Assert.Equal(Game.GameState.WaitSpecialModel, Game.Instance.NowGameState);
    }

    [Fact]
    public void DecliningTheVideoEndsTheRaceWithScoresGoldAndARankEntry()
    {
        // A stored score of 100000 stays the high score. After at least 3 coins, obstacles end the
        // race.
        LocalDB.addScore("Best", 100000);
        StartRace(() => OnlyItem(ItemControl.ItemType.Gold));
        Assert.True(WaitUntil(() => Game.Instance.gold >= 3, 15));
        OnlyItem(ItemControl.ItemType.Obstacle);
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.Over, 15));
        int gold = (int)Game.Instance.gold, score = GameUI.Instance.GameUIScore;
        // The video is asked for and then declined. The result shows the high score, the race
        // score and the gold, and the race gold is added to the stored gold once.
        string over = Do("click confirmBtn", "click cancelBtn", "wait 0.5", "show");
        Assert.Contains("Result/HighScore \"100000\"", over);
        Assert.Contains("Result/Score \"" + score + "\"", over);
        Assert.Contains("Result/Gold \"" + gold + "\"", over);
        Assert.Equal(gold, LocalDB.gold);
        // A reward arriving after the decline does not continue the race, and a round trip through
        // Options adds no gold again.
        Do("reward 10");
        Assert.Equal(Game.GameState.Over, Game.Instance.NowGameState);
        Do("click Option", "click backBtn", "wait 0.5");
        Assert.Equal(gold, LocalDB.gold);

        // The score is submitted once under the typed name, and Submit is refused after that. Box
        // asks the SDK for its custom ad.
        Do("type SubmitText Ann", "click Submit");
        Assert.Contains("cannot click Submit", Do("click Submit"));
        Do("click Box");
        Assert.Contains("[RiseSdk] ShowAd custom", log.ToString());
        // After a reboot the rank keeps Best first and Ann second with this race's score, and the
        // gold is unchanged.
        Restart();
        Assert.Equal(gold, LocalDB.gold);
        Assert.Equal(new[] { "Best", "Ann" }, LocalDB.rankList.Select(r => r.name));
        Assert.Equal(score, LocalDB.rankList[1].score);
    }

    [Fact]
    public void OptionsGoBackToGameOverWhereAnUnnamedScoreTakesTheDefaultName()
    {
        // A 1-second goal ends the race. Going to Options and back returns to the game-over panel,
        // and submitting without typing a name stores the default player name.
        StartRace(() => { Quiet(); Global.Instance.goal[0].time = 1f; });
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.Over, 4));
        Do("click cancelBtn", "wait 0.5");
        Assert.Contains("DlgOver/Panel/Submit", Do("click Option", "click backBtn", "wait 0.5", "show"));
        Do("click Submit");
        Assert.Equal(Global.Instance.defaultPlayerName, LocalDB.rankList[0].name);
    }

    [Fact]
    public void GameOverRestartsAFreshRaceOrGoesBackToTheMenuWithTheSavedGold()
    {
        LocalDB.gold = 70;
        StartRace(() => { Quiet(); Global.Instance.goal[0].time = 6f; });
        Do("touch");
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.Over, 8));
        // Six seconds of driving move the road on, so no piece is left at z 0.
        Assert.DoesNotContain(GameScene.Instance.GetComponentsInChildren<SceneObject>(), r => r.transform.position.z == 0f);
        // Releases the touch still held from before, then declines the offer and restarts.
        Do("lift", "click cancelBtn", "wait 0.5", "click Restart");
        // Restart goes back to the countdown with the mount and distance at 0, and the road pieces
        // at z 0 and 99.
        Assert.Equal(Game.GameState.Countdown, Game.Instance.NowGameState);
        Assert.Equal(0f, Mount.transform.position.z);
        Assert.Equal(0f, Game.Instance.myMotoDriveDistance);
        Assert.Equal(new[] { 0f, 99f }, GameScene.Instance.GetComponentsInChildren<SceneObject>().Select(r => r.transform.position.z).OrderBy(z => z));
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.Run, 4));
        Global.Instance.goal[0].time = 1f;
        Assert.True(WaitUntil(() => Game.Instance.NowGameState == Game.GameState.Over, 4));
        // The gold is set again just before going to the menu, so its display must read the stored
        // value.
        LocalDB.gold = 90;
        string menu = Do("click cancelBtn", "wait 0.5", "click Menu", "wait 1", "click play", "show");
        Assert.Contains("scene Menu_shu", menu);
        Assert.Contains("SelectCarDlg/Gold \"90\"", menu);
    }
}

public class PauseAndSoundTests : PlayerTest
{
    [Fact]
    public void PauseWorksOnlyWhileRacingAndItsButtonsResumeRestartOpenOptionsAndLeave()
    {
        // Pause during the countdown opens no dialog.
        Do("click play", "click PlayBtn", "wait 0.5", "click Pause");
        Assert.DoesNotContain("DlgPause", Do("show"));
        StartRace(Quiet);
        // Pausing asks the SDK for its pause ad and stops the mount where it is.
        string paused = Do("click Pause", "show");
        Assert.Contains("DlgPause/Resume", paused);
        Assert.Contains("[RiseSdk] ShowAd pause", log.ToString());
        float z = Mount.transform.position.z;
        Do("wait 1");
        Assert.Equal(z, Mount.transform.position.z);

        // More asks the SDK for more games. Options from pause returns to the pause dialog, and
        // Resume lets the mount move on.
        Do("wait 0.5", "click More");
        Assert.Contains("[RiseSdk] ShowMore", log.ToString());
        Assert.Contains("OptionDlg/backBtn", Do("click Option", "show"));
        Assert.Contains("DlgPause/Resume", Do("click backBtn", "wait 0.5", "show"));
        Do("wait 0.5", "click Resume", "wait 1");
        Assert.True(Mount.transform.position.z > z);

        // Restart from pause goes back to the countdown with the mount at 0.
        Do("click Pause", "wait 0.5", "click Restart");
        Assert.Equal(Game.GameState.Countdown, Game.Instance.NowGameState);
        Assert.Equal(0f, Mount.transform.position.z);

        // After the new race has run for 3 s, Menu from pause loads Menu_shu.
        Do("wait 3", "click Pause", "wait 0.5", "click Menu", "wait 1");
        Assert.Contains("scene Menu_shu", Do("show"));
    }

    [Fact]
    public void TheSoundSliderChangesTheMountsOwnSoundsAndTheMusicSliderTheMusic()
    {
        StartRace(Quiet);
        // Both sliders are moved from the pause menu's Options.
        Do("wait 0.5", "click Pause", "wait 0.5", "click Option", "slide SoundVolume 0.4", "slide MusicVolume 0.6");
        // The sound slider sets every AudioSource on the mount to 0.4 at once.
        Assert.All(Mount.GetComponentsInChildren<AudioSource>(), s => Assert.Equal(0.4f, s.volume));
        Do("click backBtn", "wait 0.5", "click Resume", "wait 0.5");
        // After resuming, the race music plays at 0.6 and the mount's looping Run sound plays at
        // 0.4 within 2 s.
        Assert.Contains("sound GameBG1 volume 0.60 loop", Do("show"));
        Assert.True(WaitUntil(() => Do("show").Contains("sound Run volume 0.40 loop"), 2));
    }
}
