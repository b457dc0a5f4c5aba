/*
 * Checks LocalDB and AudioManager rules: values are written, Restart is called, and they must read
 * back the same, while audio is judged from the text that Do("show") returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules of the game's own classes that the jobs rest on.
/// </summary>
public class RuleTests : PlayerTest
{
    [Fact]
    public void RankListStaysBestFirstAndSurvivesARestart()
    {
        LocalDB.addScore("a", 50);
        LocalDB.addScore("b", 90);
        LocalDB.addScore("c", 70);
        // c and d tie at 70, and the expected order keeps c, which was added first, ahead of d.
        LocalDB.addScore("d", 70);
        Restart();
        Assert.Equal(new[] { "b:90", "c:70", "d:70", "a:50" }, LocalDB.rankList.Select(r => r.name + ":" + r.score));
    }

    [Fact]
    public void FirstRunDefaultsAreSetOnceAndStoredValuesComeBack()
    {
        Assert.Equal(1, LocalDB.unlockCar);
        Assert.Equal(1f, LocalDB.musicVolume);
        Assert.Equal(0.5f, LocalDB.gravitySensor);
        LocalDB.gold = 120;
        LocalDB.musicVolume = 0.25f;
        LocalDB.soundOff = true;
        // save is called before Restart, so the changed values are expected to come back after it.
        LocalDB.save();
        Restart();
        Assert.Equal(120, LocalDB.gold);
        Assert.Equal(0.25f, LocalDB.musicVolume);
        Assert.True(LocalDB.soundOff);
    }

    [Fact]
    public void AudioPlaysClipsByNameAtTheirVolumesAndIsSilentWhileSoundIsOff()
    {
        AudioManager audio = AudioManager.Instance;
        audio.SetMusicVolume(0.5f);
        audio.PlaySound("GameStart");
        // The sound volume changes after GameStart begins, yet show reports 0.25 for it, so the
        // change reaches a clip already playing.
        audio.SetSoundVolume(0.25f);
        string heard = Do("show");
        Assert.Contains("sound MenuBG volume 0.50 loop", heard);
        Assert.Contains("sound GameStart volume 0.25", heard);
        audio.StopSound("GameStart");
        Assert.DoesNotContain("GameStart", Do("show"));

        LocalDB.soundOff = true;
        Assert.DoesNotContain("sound", Do("wait 0.1", "show"));
    }
}
