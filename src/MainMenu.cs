/*
 * Runs the title screen. Awake opens the local store and registers UIMediator, and Start applies
 * the stored volumes, starts the music and shows the buttons with slide-in tweens. Button clicks
 * send notifications that open other screens, hiding this menu when the target replaces it, and
 * Escape or Home asks to exit.
 */
using UnityEngine;
using IceEngine.Patterns;
using IceEngine.Utils;
using System.Collections.Generic;

public class MainMenu : BaseUI
{
    Global global;
    public List<Transform> mainMenuBtns;

    private void Awake()
    {
        // Must run in Awake so that the volumes read from LocalDB in Start are already loaded.
        LocalDB.Init();
        Facade.Instance.RegisterMediator(new UIMediator());
    }
    void Start()
    {
        if (global == null)
        {
            global = Global.Instance;
        }

        AudioManager.Instance.SetMusicVolume(LocalDB.musicVolume);
        AudioManager.Instance.SetSoundVolume(LocalDB.soundVolume);
        Facade.Instance.SendNotification(Notifications.PLAY_BGMUSIC);
        if (mainMenuBtns == null)
            Debug.LogError("mainMenuBtn is null");
        Show();
    }
    void Update()
    {
        // Checked every frame; both keys lead to the same exit prompt.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
            Facade.Instance.SendNotification(Notifications.SHOW_EXIT);
    }

    bool hasReachEnd = false;
    Transform playBtn;

    public void ShowBanner()
    {
        // Shows the banner from an IceTimer callback rather than at once.
        IceTimer.Start(5, 1, null, () =>
        {
            RiseSdk.Instance.ShowBanner("MB");
        });
    }
    public override void Show()
    {
        base.Show();
        ShowBtns();
    }
    public void BtnOnClick(GameObject obj)
    {
        Facade facade = Facade.Instance;
        switch (obj.name)
        {
            // play, help, rank and option hide the menu; more and rate open over it.
            case "play":
                facade.SendNotification(Notifications.SHOW_SELECT_CAR);
                RiseSdk.Instance.ShowBanner("MB");
                Hide();
                break;
            case "help":
                facade.SendNotification(Notifications.SHOW_HELP);
                Hide();
                break;
            case "more":
                RiseSdk.Instance.ShowMore();
                break;
            case "rank":
                facade.SendNotification(Notifications.SHOW_RANK);
                Hide();
                break;
            case "rate":
                facade.SendNotification(Notifications.SHOW_RATE, gameObject);
                break;
            case "option":
                facade.SendNotification(Notifications.SHOW_OPTION, gameObject);
                Hide();
                break;
            default:

                break;
        }
    }
    private void ShowBtns()
    {
        // Each button slides in from its own side by name: play from the right, title from the
        // left, and more, rank and option downwards; any other name, help included, is left as it
        // is.
        foreach (Transform tran in mainMenuBtns)
        {
            if (tran.name == "play")
            {
                ShowBtnsTween(TweenDirection.HorizontalRight, tran);
                continue;
            }
            if (tran.name == "more")
            {
                ShowBtnsTween(TweenDirection.VerticalDown, tran);
                continue;
            }
            if (tran.name == "rank")
            {
                ShowBtnsTween(TweenDirection.VerticalDown, tran);
                continue;
            }
            if (tran.name == "option")
            {
                ShowBtnsTween(TweenDirection.VerticalDown, tran);
                continue;
            }
            if (tran.name == "title")
            {
                ShowBtnsTween(TweenDirection.HorizontalLeft, tran);
                continue;
            }
        }
    }
}
