/*
 * Plays the menu scene through the text commands that PlayerTest.Do sends to the host, and checks
 * three things: the lines a "show" command prints, the fields LocalDB keeps, and the SDK calls
 * written to the log. Each test begins on fresh saved data and with zero gold. Tests that call
 * Restart check that purchases, gold and settings are still there when the program boots again on
 * the same folder.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of Menu_shu, played with the example's commands.
/// </summary>
public class MenuTests : PlayerTest
{
    [Fact]
    public void CarChoiceStepsThroughTheMountsWrappingAndKeepsTheLastOwnedOneSelected()
    {
        // Pony, the first mount, is already owned when the choice opens, so Play is shown, Buy is
        // not, and no lock appears.
        string shown = Do("click play", "show");
        Transform container = SelectCarDlg.Instance.showMotosContainer;
        // The container is moved off its rest position before the left click, so the position
        // check further down shows that a mount chosen mid-move still ends on the Panel anchor.
        container.localPosition = new Vector3(0, -1, 0);
        Assert.Contains("SelectCarDlg/Attributes/Attr0", shown);
        Assert.Contains("SelectCarDlg/PlayBtn", shown);
        Assert.DoesNotContain("LockPanel/Lock", shown);

        // Going left from the first mount wraps round to carList[2], Smilodon. It is not owned, so
        // Buy takes Play's place and selectCar stays 0.
        shown = Do("click LeftButtonContainer", "wait 1", "show");
        Assert.Contains("MotoName \"Smilodon\"", shown);
        Assert.Contains("Price \"500\"", shown);
        Assert.Contains("Attributes/Attr2", shown);
        Assert.DoesNotContain("Attributes/Attr0", shown);
        Assert.Contains("SelectCarDlg/BuyBtn", shown);
        Assert.Equal(0, LocalDB.selectCar);
        // Chosen while the first mount was still coming in: it lands where a mount stands.
        Assert.Equal(container.parent.Find("Panel").position, SelectCarDlg.Instance.carList[2].transform.position);

        // Going right from the last mount wraps back to Pony.
        Assert.Contains("MotoName \"Pony\"", Do("click RightButtonContainer", "wait 1", "show"));
        Assert.Contains("MainDlg/play", Do("click BackBtn", "show"));
    }

    [Fact]
    public void BuyingTakesThePriceAndUnlocksForGoodButTooLittleGoldOpensTheOffer()
    {
        // The mount after Pony costs 100, so 60 gold leaves ShortGold at 100 − 60 = 40, the offer
        // opens and nothing is taken.
        LocalDB.gold = 60;
        string shown = Do("click play", "click RightButtonContainer", "wait 1", "click BuyBtn", "show");
        Assert.Contains("NotEnoughGoldDlg/confirmBtn", shown);
        Assert.Equal(40, SelectCarDlg.Instance.ShortGold);
        Assert.Equal(60, LocalDB.gold);

        LocalDB.gold = 150;
        // The half-second wait lets the offer close before Buy is pressed again. With 150 gold the
        // purchase leaves 150 − 100 = 50.
        Do("click cancelBtn", "wait 0.5", "click BuyBtn");
        Assert.Equal(50, LocalDB.gold);
        Assert.Equal(3, LocalDB.unlockCar);
        Assert.Equal(1, LocalDB.selectCar);
        shown = Do("show");
        Assert.Contains("SelectCarDlg/PlayBtn", shown);
        Assert.DoesNotContain("SelectCarDlg/BuyBtn", shown);

        // After a reboot the bought mount, Stallion, is still the selected one and the gold is
        // still 50.
        Restart();
        shown = Do("click play", "show");
        Assert.Contains("MotoName \"Stallion\"", shown);
        Assert.Contains("SelectCarDlg/Gold \"50\"", shown);
        Assert.Contains("SelectCarDlg/PlayBtn", shown);
    }

    [Fact]
    public void RewardedVideosCreditGoldOnlyWhenWatchedAndOnlyOnce()
    {
        // With the starting zero gold, Buy opens the offer. Its confirm asks the SDK for a
        // rewarded video and closes the offer without crediting anything.
        Do("click play", "click RightButtonContainer", "wait 1", "click BuyBtn");
        string asked = Do("click confirmBtn", "wait 0.5", "show");
        Assert.Contains("[RiseSdk] ShowRewardAd", log.ToString());
        Assert.DoesNotContain("NotEnoughGoldDlg", asked);
        Assert.Equal(0, LocalDB.gold);

        // A reward of 0 credits nothing. For the next request only the first reward of 300 counts,
        // so gold ends at 300 and the toast names that amount.
        Do("reward 0");
        Assert.Equal(0, LocalDB.gold);
        Do("click BuyBtn", "click confirmBtn", "wait 0.5", "reward 300", "reward 300");
        Assert.Equal(300, LocalDB.gold);
        Assert.Contains("SelectCarDlg/Gold \"300\"", Do("show"));
        Assert.Contains("Toast NotEnoughGoldDlg:You have got $300.", log.ToString());

        // FreeCoin is a separate request that adds one 120: 300 + 120 = 420, and that total
        // survives a reboot.
        Do("click FreeCoin", "reward 120", "reward 120");
        Assert.Equal(420, LocalDB.gold);
        Restart();
        Assert.Equal(420, LocalDB.gold);
    }

    [Fact]
    public void PlayingALockedMountOpensAMessageThatBlocksTheChoiceUntilItHasGone()
    {
        Do("click play", "click RightButtonContainer", "wait 1");
        // Play is hidden while a locked mount is shown, so its message is sent as the button would send it.
        Assert.Contains("cannot click PlayBtn", Do("click PlayBtn"));
        // Invokes the handler directly with the Play button, because the command layer refuses to
        // click the hidden button.
        SelectCarDlg.Instance.BtnOnClick(SelectCarDlg.Instance.playBtn.gameObject);
        Assert.Contains("CarNotBuyDlg/confirmBtn", Do("show"));
        Assert.Contains("cannot click BackBtn", Do("click BackBtn"));
        // Even right after its confirm, the closing message still blocks Back. Back only works
        // after the half-second wait.
        Assert.Contains("cannot click BackBtn", Do("click confirmBtn", "click BackBtn"));
        Assert.Contains("MainDlg/play", Do("wait 0.5", "click BackBtn", "show"));
    }

    [Fact]
    public void HelpAndRankOpenAndGoBackWithRanksBestFirst()
    {
        Assert.Contains("HelpDlg/content", Do("click help", "show"));
        Assert.Contains("MainDlg/play", Do("click backBtn", "show"));

        // Bob's 900 outranks Ann's 300, so Bob takes row 0 and Ann row 1, and no third row exists.
        LocalDB.addScore("Ann", 300);
        LocalDB.addScore("Bob", 900);
        string rank = Do("click rank", "show");
        Assert.Contains("Row0/idx \"1\"", rank);
        Assert.Contains("Row0/namefield \"Bob\"", rank);
        Assert.Contains("Row1/score \"300\"", rank);
        Assert.DoesNotContain("Row2", rank);
        Assert.Contains("MainDlg/play", Do("click backBtn", "show"));
    }

    [Theory]
    [InlineData("", "rate")]
    [InlineData("click help", "rate")]
    [InlineData("click rank", "rate")]
    [InlineData("click play", "Rate")]
    [InlineData("click option", "rate")]
    public void RateOpensTheStorePageOnConfirmAndClosesEitherWay(string screen, string button)
    {
        // On the car choice screen the button is named "Rate". The empty first command opens Rate
        // from the main menu itself.
        Do(screen, "click " + button);
        Assert.Contains("RateDlg/confirmBtn", Do("show"));
        Do("click confirmBtn", "wait 0.5");
        // Confirm sends the configured vote URL to Application.OpenURL. The second round shows
        // that cancel also closes the dialog.
        Assert.Contains("[Application] OpenURL " + RiseSdkConf.voteUrl, log.ToString());
        Assert.DoesNotContain("RateDlg", Do("show"));
        Do("click " + button, "click cancelBtn", "wait 0.5");
        Assert.DoesNotContain("RateDlg", Do("show"));
    }

    [Fact]
    public void OptionsStoreTheSlidersAndSetTheVolumes()
    {
        string shown = Do("click option", "show");
        // A fresh start shows the sensor slider at 0.50 and music at full volume.
        Assert.Contains("GravitySensor slider 0.50", shown);
        Assert.Contains("MusicVolume slider 1.00", shown);
        Do("slide MusicVolume 0.3", "slide SoundVolume 0.4", "slide GravitySensor 0.8");
        // The music slider takes effect on the playing MenuBG at once, and the sound slider is
        // written to LocalDB straight away.
        Assert.Contains("sound MenuBG volume 0.30 loop", Do("show"));
        Assert.Equal(0.4f, LocalDB.soundVolume);
        Assert.Contains("MainDlg/play", Do("click backBtn", "show"));

        Restart();
        shown = Do("click option", "show");
        Assert.Contains("GravitySensor slider 0.80", shown);
        Assert.Contains("SoundVolume slider 0.40", shown);
    }

    [Fact]
    public void EscapeAsksForTheExitDialogAndMoreAsksForMoreGames()
    {
        // Escape hands the exit prompt to the SDK, and more asks the SDK for its more-games page.
        Do("key Escape", "click more");
        Assert.Contains("[RiseSdk] OnExit", log.ToString());
        Assert.Contains("[RiseSdk] ShowMore", log.ToString());
    }

    [Fact]
    public void TheSoundButtonTurnsAllSoundOffAndOnAgain()
    {
        // SoundOn stores soundOff and stops MenuBG, and the button shows SoundOff. Clicking
        // SoundOff brings the music back at volume 1.00.
        string shown = Do("click SoundOn", "show");
        Assert.True(LocalDB.soundOff);
        Assert.Contains("Sound/SoundOff", shown);
        Assert.DoesNotContain("sound MenuBG", shown);
        shown = Do("click SoundOff", "show");
        Assert.False(LocalDB.soundOff);
        Assert.Contains("sound MenuBG volume 1.00", shown);
    }
}
