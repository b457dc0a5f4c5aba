/// <summary>
/// Holds the notification names sent through Facade.SendNotification for screens, game flow and
/// audio. Each constant has its own string value, and senders and the mediators that handle them
/// must use the same constant. All of them are declared in a single const statement, so adding one
/// means adding another comma-separated entry.
/// </summary>
public sealed class Notifications
{    
    public const  string SHOW_COUNTDOWN = "countdown",
        SET_SOUND_PITCH = "setSoundPitch",
        PLAY_SOUND = "playSound" ,
        STOP_SOUND = "stopSound" ,
        PLAY_SOUND_LOOP = "playSoundLoop" ,
        PLAY_BGMUSIC = "playBgMusic",
        SHOW_MAIN = "showMain",
        HIDE_MAIN = "hideMain",
        SHOW_HELP = "showHelp",
        SHOW_OPTION = "showOption",
        SHOW_GUIDEDLG = "showGuideDlg",
        HIDE_HELP = "hideHelp",
        SHOW_RANK = "showRank",
        SHOW_RATE = "showRate",
        LOAD_GAME = "loadGame",
        SHOW_SELECT_CAR = "showSelectCar",
        HIDE_SELECT_CAR = "hideSelectCar",
        SHOW_NOT_ENOUGH_GOLD = "showNotEnoughGold",
        SHOW_MOTO_SELECTED_NOT_PURCHASED = "showNotPurchased",
        SHOW_EXIT = "showExit",
        START_GAME = "startGame",
        RESTART_GAME = "restartGame",
        PAUSE_GAME = "pauseGame",
        GAME_OVER = "gameOver",
        RESUME_GAME = "resumeGame",
        SOUND_OFF = "soundOff",
        SHOW_WATCH_AD = "showWatchAd",
        WATCH_AD_CONTINUE = "watchAdContinue", 
        CHANGE_MUSICVOLUME = "changeMusicVolume",
        CHANGE_SOUNDVOLUME = "changeSoundVolume";
}
