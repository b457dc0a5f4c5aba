/*
 * Settings screen whose three sliders edit gravity sensitivity, music volume and sound volume in
 * LocalDB. Awake caches the sliders by path, and Show loads the stored values into them and
 * applies both volumes. Each slider handler writes its new value back at once.
 */
using UnityEngine;
using IceEngine.Patterns;
using IceEngine.Utils;

public class OptionDlg : BaseUI
{
    private UISlider gravitySensorSlider;
    private UISlider musicVolumeSlider;
    private UISlider soundVolumeSlider;

    private AudioManager audioManager;

    private void Update()
    {

    }

    private void Awake()
    {
        // Update does nothing, so the component is kept disabled.
        enabled = false;
        gravitySensorSlider = transform.Find("DragPanel/ItemLayer/GravitySensor").GetComponent<UISlider>();
        musicVolumeSlider = transform.Find("DragPanel/ItemLayer/MusicVolume").GetComponent<UISlider>();
        soundVolumeSlider = transform.Find("DragPanel/ItemLayer/SoundVolume").GetComponent<UISlider>();
        audioManager = AudioManager.Instance;
    }
    /// <summary>
    /// Visibility is tied to the GameObject's own active state.
    /// </summary>
    protected override bool selfEnabled
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }

    public override void Show()
    {
        base.Show();
        gravitySensorSlider.value = LocalDB.gravitySensor;
        musicVolumeSlider.value = LocalDB.musicVolume;
        audioManager.SetMusicVolume(LocalDB.musicVolume);
        soundVolumeSlider.value = LocalDB.soundVolume;
        audioManager.SetSoundVolume(LocalDB.soundVolume);
    }
    public void BtnOnClick(GameObject obj)
    {
        Facade facade = Facade.Instance;
        switch (obj.name)
        {
            case "backBtn":
                // Back returns to whichever screen hosts this dialog. Under MainUI that is the
                // main menu; under GameDlg it is the game-over or pause screen, depending on
                // whether the race has ended. Under any other parent it only hides.
                if (transform.parent.name == "MainUI")
                    facade.SendNotification(Notifications.SHOW_MAIN);
                if (transform.parent.name == "GameDlg")
                {
                    if (Game.Instance.NowGameState == Game.GameState.Over)
                        facade.SendNotification(Notifications.GAME_OVER);
                    else
                        facade.SendNotification(Notifications.PAUSE_GAME);
                }
                Hide();
                break;
            case "rate":
                facade.SendNotification(Notifications.SHOW_RATE, gameObject);
                break;
        }
    }
    public void OnSliderChangeGravitySensor()
    {
        float value = gravitySensorSlider.value;
        // Only stored here; nothing is applied to audio.
        LocalDB.gravitySensor = value;
    }
    public void OnSliderChangeMusicVolume()
    {
        float value = musicVolumeSlider.value;
        LocalDB.musicVolume = value;
        audioManager.SetMusicVolume(value);
    }
    public void OnSliderChangeSoundVolume()
    {
        Facade facade = Facade.Instance;
        float value = soundVolumeSlider.value;
        LocalDB.soundVolume = value;
        audioManager.SetSoundVolume(value);
        // The sound handler also broadcasts a change notification, which the music handler does
        // not.
        facade.SendNotification(Notifications.CHANGE_SOUNDVOLUME);
    }
}
