/*
 * Bridges named notifications from the Facade to the game. On registration it loads LocalDB, finds
 * the in-game dialogs under the UI root and removes four of them from view. Each notification is
 * then routed to AudioManager, a dialog or a Game method. Game sends "countdown" and "showWatchAd"
 * through the same Facade. The "showMain" case tears the run down, loads the menu scene, saves and
 * unregisters this mediator.
 */
using System.Collections.Generic;
using UnityEngine;
using IceEngine.Patterns;
using IceEngine.Interfaces;

/**
 * the Mediator in game, the most important Mediator in this game
 * */
public class GameMediator : Mediator
{
    /// <summary>
    /// Key used to register this mediator and, in showMain, to remove it. The new modifier hides
    /// the base NAME.
    /// </summary>
    public new const string NAME = "GameMediator";

    /**
     * audio manager
     * */
    private AudioManager audioManager;

    /**
     * count down
     * */
    private CountDownShow countDown;

    /**
     * pause dialog
     * */
    private PauseDlg pause;

    /**
     * game over dialog
     * */
    private OverDlg over;

    /**
    * loading dialog
    * */
    private Loading loading;

    /**
    * option dialog
    * */
    private OptionDlg optionDlg;

    /**
     * watchAd dialog
     **/
    private WatchAdDlg watchAdDlg;

    private GuideDlg guideDlg;

    /**
     * constructer func
     * */
    public GameMediator()
        :
       base(GameMediator.NAME)
    {
        
    }
    
    /**
     * register this mediator into Facade
     * */
    public override void OnRegister()
    {

        // LocalDB is initialised here, before any notification can read HasGuide or trigger a
        // save.
        LocalDB.Init();

        // Dialogs are found by fixed child names under GameDlg. A renamed object makes Find return
        // null, and the GetComponent call on it then throws.
        Transform sTra = GameObject.Find("/UIRoot/Camera/Anchor").transform.Find("GameDlg");
        loading = sTra.Find("Loading").GetComponent<Loading>();
        countDown = sTra.Find("CountDown").GetComponent<CountDownShow>();
        over = sTra.Find("DlgOver").GetComponent<OverDlg>();
        pause = sTra.Find("DlgPause").GetComponent<PauseDlg>();
        optionDlg = sTra.Find("OptionDlg").GetComponent<OptionDlg>();
        watchAdDlg = sTra.Find("WatchAdDlg").GetComponent<WatchAdDlg>();
        guideDlg = sTra.Find("Guide").GetComponent<GuideDlg>();

        // Four dialogs start removed from view. The option, watch-ad and guide dialogs are left as
        // they are.
        loading.RemoveSelf();
        countDown.RemoveSelf();
        over.RemoveSelf();
        pause.RemoveSelf();

        audioManager = AudioManager.Instance;
    }

    /**
     * the notification this Mediator is listened to
     * */
    public override IList<string> ListNotificationInterests()
    {
        // These names must match the cases in HandleNotification. "setSoundPitch" is listed, but
        // its case does nothing.
        IList<string> list = new List<string>();
        list.Add("setSoundPitch");
        list.Add("playSound");
        list.Add("stopSound");
        list.Add("playSoundLoop");
        list.Add("playBgMusic");
        list.Add("startGame");
        list.Add("restartGame");
        list.Add("countdown");
        list.Add("pauseGame");
        list.Add("showWatchAd");
        list.Add("watchAdContinue");
        list.Add("gameOver");
        list.Add("resumeGame");
        list.Add("soundOff");
        list.Add("showMain");
        list.Add("showOption");
        list.Add("changeMusicVolume");
        list.Add("changeSoundVolume");
        list.Add("showGuideDlg");
        return list;

    }

    /// <summary>
    /// process notification
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        // body carries a sound path for the sound cases and a GameObject for showWatchAd.
        object body = notification.Body;
        string strName = notification.Name;
        switch (strName)
        {
            case "setSoundPitch":
                break;

            case "playSound":
                //path
                if (audioManager != null)
                {
                    // audioManager is null if AudioManager.Instance was null at registration, and
                    // sound requests are then ignored.
                    audioManager.PlaySound(body.ToString(), false);
                }
                break;

            case "stopSound":
                //path
                if (audioManager != null)
                {
                    audioManager.StopSound(body.ToString());
                }
                break;
            case "playSoundLoop":
                if (audioManager != null)
                {
                    audioManager.PlaySound(body.ToString(), true);
                }
                break;
            case "playBgMusic":
                if (audioManager != null)
                {
                    audioManager.PlayMusic("GameBG1");
                }
                break;

            case "startGame":
                // The guide appears only on the first start, because the flag is set before
                // showing it. The game starts in either case.
                if (!LocalDB.HasGuide)
                {
                    LocalDB.HasGuide = true;
                    guideDlg.Show();
                }
                Game.Instance.StartGame();
                break;

            case "restartGame":

                Game.Instance.RestartGame();
                break;

            case "pauseGame":
                if (over.IsShow() && pause.IsShow())
                {
                    pause.Show();
                }
                break;

            case "showWatchAd":
                // body as GameObject gives null for any other payload. Game's Over transition
                // sends this notification without a body.
                watchAdDlg.Show(body as GameObject);
                break;

            case "watchAdContinue":
                Game.Instance.WatchAdContinue();
                break;

            case "gameOver":
                pause.Hide();
                over.Show();
                break;

            case "resumeGame":
                Game.Instance.ResumeGame();
                break;

            case "countdown":
                countDown.Show();
                break;

            
            case "changeSoundVolume":
                Game.Instance.ChangeSoundVolume();
                break;
            case "showMain":
                // Teardown order: clear gameplay objects, remove dialogs, disable the camera found
                // by name, load the menu, save progress, then unregister.
                Game.Instance.Dispose();
                over.RemoveSelf();
                pause.RemoveSelf();

                GameObject mainCamera = GameObject.Find("MainCamera");
                if (mainCamera != null)
                {
                    mainCamera.SetActive(false);
                }

                loading.Load("Menu_shu");

                LocalDB.save();

                Facade.Instance.RemoveMediator(NAME);
                break;
            case "showOption":
                optionDlg.Show();
                break;
            case "showGuideDlg":
                guideDlg.Show();
                break;
        }
    }
}
