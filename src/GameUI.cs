/*
 * Drives the in-race HUD through a scene-wide instance, reached by Instance, whose properties
 * store each race value and write it straight into its label or slider. Awake registers
 * GameMediator, and Start loads the selected bike and the audio volumes and remembers the reward
 * label's colour. ResetGameUI and HideGameUI slide the title, time-left and distance-to-go panels
 * in or out. The special-mode, time-out and goal Show methods switch their panels only when the
 * state changes. PauseOnClick leads from the pause button into the paused flow.
 */
using UnityEngine;
using IceEngine.Utils;
using IceEngine.Interfaces;
using IceEngine.Patterns;

public class GameUI : BaseUI
{
    private static GameUI _instance;
    public Transform titleTransform;
    public Transform brokenGlassEffect;
    public UILabel timeNumLabel;
    public UILabel speedNumLabel;
    public UILabel distanceNumLabel;
    public UILabel scoreNumLabel;
    public UILabel goldNumLabel;
    public Transform rewardTimeTransform;
    public UILabel rewardTimeNumLabel;
    public Transform rewardDistanceTransform;
    public UILabel rewardDistanceNumLable;
    public Transform timeOutTransform;
    public Transform timeLeftTransform;
    public Transform distanceToGoTransform;
    public UILabel distanceToGoNumLabel;
    public UILabel timeLeftLabel;
    public Transform controlButton;
    public Transform controlGravitySensor;
    public Transform pause;

    private int selectCar;
    private int timeNum;
    private float speedNum;
    private float distanceNum;
    private float highSpeedNum;
    private int comboNum;
    private int scoreNum;
    private float goldNum;
    private int rewardTimeNum;
    private int rewardDistanceNum;
    private int distanceToGoNum;
    private float timeLeftNum;
    /// <summary>
    /// Countdown in seconds to the next colour swap of the flashing reward label; it is reset to
    /// 0.2 after each swap.
    /// </summary>
    float flashUI = 0.2f;
    /// <summary>
    /// Original colour of the reward label, captured in Start; the flash in ShowSpecialModel swaps
    /// between it and green, and the hide path restores it.
    /// </summary>
    Color rewardColor;

    private void Awake()
    {
        // Set in Awake so that Instance works without a scene search once this object has loaded.
        _instance = this;
        Facade.Instance.RegisterMediator(new GameMediator());
    }
    void Start()
    {
        // Cached because GameUISpeed uses it to look up the bike's top speed.
        selectCar = LocalDB.selectCar;
        AudioManager.Instance.SetMusicVolume(LocalDB.musicVolume);
        AudioManager.Instance.SetSoundVolume(LocalDB.soundVolume);
        Facade.Instance.SendNotification(Notifications.PLAY_BGMUSIC);
        rewardColor = rewardTimeTransform.GetComponent<UILabel>().color;
    }

    private void ShowGameUI(bool isHide = false, bool isShowTween = true)
    {
        // With tweens, each panel slides in from its own edge; without them, the panels are simply
        // switched on or off.
        if (isShowTween)
        {
            ShowBtnsTween(TweenDirection.VerticalUp, titleTransform, 0.1f, isHide);
            ShowBtnsTween(TweenDirection.HorizontalLeft, timeLeftTransform, 0.1f, isHide);
            ShowBtnsTween(TweenDirection.HorizontalRight, distanceToGoTransform, 0.1f, isHide);
        }
        else
        {
            titleTransform.gameObject.SetActive(!isHide);
            timeLeftTransform.gameObject.SetActive(!isHide);
            distanceToGoTransform.gameObject.SetActive(!isHide);
        }
    }
    public void UpdateGameControlUI(MotoControl myMotoControl)
    {
        // Always switches to the gravity-sensor layout and wires the bike's inputs to its children
        // by name, so renaming a child breaks this lookup.
        controlGravitySensor.gameObject.SetActive(true);
        controlButton.gameObject.SetActive(false);
        myMotoControl.inputControlLeft = controlGravitySensor.Find("Left").GetComponent<ControlInput>();
        myMotoControl.inputControlRight = controlGravitySensor.Find("Right").GetComponent<ControlInput>();
        myMotoControl.inputControlSpeedUp = controlGravitySensor.Find("GestureTouchSpeedUp").GetComponent<ControlInput>();
        myMotoControl.inputControlSpeedDown = controlGravitySensor.Find("SpeedDown").GetComponent<ControlInput>();
        myMotoControl.inputControlJump = controlGravitySensor.Find("GestureTouchJump").GetComponent<ControlInput>();
    }

    public void ResetGameUI(bool isResume = false)
    {
        ShowGameUI(isShowTween: true);
        // A resume keeps the current values; a fresh start zeroes the counters, sets both sliders
        // to their start positions and takes its targets from the first goal.
        if (!isResume)
        {
            GameUITime = 0;
            GameUISpeed = 0.0f;
            GameUIDistance = 0.0f;
            GameUIGold = 0f;
            GameUIScore = 0;
            GameUITimeLeftSlider = 1f;
            GameUIDistanceToGoSlider = 0f;
            GameUIDistanceToGoNum = Global.Instance.goal[0].distance;
            GameUITimeLeftNum = Global.Instance.goal[0].time;
            // Re-read because the selection may have changed since Start.
            selectCar = LocalDB.selectCar;
        }
        pause.gameObject.SetActive(true);
    }

    public void ResetEffect()
    {
        ShowBrokenGlass(false);
        rewardTimeTransform.gameObject.SetActive(false);
        timeOutTransform.gameObject.SetActive(false);
    }

    public void HideGameUI(bool isShowTween = true)
    {
        ShowGameUI(isHide: true, isShowTween: isShowTween);
        rewardTimeTransform.gameObject.SetActive(false);
        timeOutTransform.gameObject.SetActive(false);
    }

    public void ShowBrokenGlass(bool isShow)
    {
        // A missing effect reference is tolerated, and the call then does nothing.
        if (brokenGlassEffect == null) return;

        if (isShow)
            brokenGlassEffect.gameObject.SetActive(true);
        else
            brokenGlassEffect.gameObject.SetActive(false);
    }

    public int HighScore
    {
        get
        {
            // Treats the first entry of the rank list as the high score; an empty list gives 0.
            System.Collections.Generic.List<RankObj> scoreList = LocalDB.rankList;
            if (scoreList.Count == 0)
                return 0;
            else
                return scoreList[0].score;
        }
    }

    public float GameUISpeed
    {
        get
        {
            return speedNum;
        }
        set
        {
            float maxSpeed = Global.Instance.motos[selectCar].maxSpeed;
            // Clamped to the selected bike's maxSpeed and truncated: with a max of 180, a value of
            // 200 shows 180KM/H and 99.9 shows 99KM/H.
            speedNum = (value > maxSpeed) ? maxSpeed : value;
            speedNumLabel.text = ((int)speedNum).ToString() + "KM/H";
        }
    }

    public float GameUIDistance
    {
        get
        {
            return distanceNum;
        }
        set
        {
            distanceNum = value;
            // N2 keeps two decimals, so 1.5 shows as 1.50KM.
            distanceNumLabel.text =distanceNum.ToString("N2") + "KM";
        }
    }

    public int GameUITime
    {
        get
        {
            return timeNum;
        }
        set
        {
            // Relabels only on change, so repeated sets with the same value cost no string
            // formatting.
            if (timeNum != value)
            {
                timeNum = value;
                timeNumLabel.text = TimeUtil.FormatMilliSecondsToString(timeNum);
            }
        }
    }

    public float GameUIGold
    {
        get
        {
            return goldNum;
        }
        set
        {
            goldNum = value;
            goldNumLabel.text = goldNum.ToString();
        }
    }

    /// <summary>
    /// isHide不是来暂停而是来永久退出特型的。用时需要特別注意。
    /// </summary>
    public void ShowSpecialModel(bool isWaitSpecialModel = false, bool isHide = false)
    {
        // Shows the panel only when it is off and the call is neither waiting nor hiding; the hide
        // path runs only if the panel is on, restoring the colour before switching it off.
        if (!rewardTimeTransform.gameObject.activeSelf && !isHide && !isWaitSpecialModel)
            ShowBtnsTween(TweenDirection.VerticalUp, rewardTimeTransform, 0.1f, false);
        else if (rewardTimeTransform.gameObject.activeSelf && isHide)
        {
        #region hide
            UILabel lb = rewardTimeTransform.GetComponent<UILabel>();
            lb.color = rewardColor;
            rewardTimeTransform.gameObject.SetActive(false);
        #endregion
        }

        #region flash
        // While waiting, the label blinks between green and its own colour; any other visible call
        // puts the colour back.
        if (isWaitSpecialModel && !isHide)
        {
            // Subtracts the fixed step on each call, so the 0.2 s swap interval holds only when
            // this is called once per fixed update.
            flashUI -= Time.fixedDeltaTime;
            if (flashUI <= 0)
            {
                flashUI = 0.2f;
                if (rewardTimeTransform.GetComponent<UILabel>().color == Color.green)
                    rewardTimeTransform.GetComponent<UILabel>().color = rewardColor;
                else
                    rewardTimeTransform.GetComponent<UILabel>().color = Color.green;
            }
        }
        else if (!isHide)
            rewardTimeTransform.GetComponent<UILabel>().color = rewardColor;
        #endregion
    }

    public int GameUISpecialModelTime
    {
        get
        {
            return rewardTimeNum;
        }
        set
        {
            rewardTimeNum = value;
            rewardTimeNumLabel.text = TimeUtil.FormatMilliSecondsToString(rewardTimeNum);
        }
    }

    public int GameUISpecialModelDistance
    {
        get
        {
            return rewardDistanceNum;
        }
        set
        {
            rewardDistanceNum = value;
            rewardDistanceNumLable.text = rewardDistanceNum.ToString();
        }
    }

    public float GameUITimeLeftSlider
    {
        get
        {
            return timeLeftTransform.GetComponent<UISlider>().value;
        }
        set
        {
            // Clamped to the slider range 0 to 1: 1.3 becomes 1 and -0.2 becomes 0.
            if (value > 1)
                value = 1;
            if (value < 0)
                value = 0;
            timeLeftTransform.GetComponent<UISlider>().value = value;
        }
    }

    public float GameUIDistanceToGoSlider
    {
        get
        {
            return distanceToGoTransform.GetComponent<UISlider>().value;
        }
        set
        {
            if (value > 1)
                value = 1;
            if (value < 0)
                value = 0;
            distanceToGoTransform.GetComponent<UISlider>().value = value;
        }
    }
    public void ShowTimeOut(bool isHide = false)
    {
        // Checking activeSelf keeps repeated calls from restarting the show tween.
        if (!timeOutTransform.gameObject.activeSelf && !isHide)
            ShowBtnsTween(TweenDirection.VerticalUp, timeOutTransform, 0.1f, false);
        else if (timeOutTransform.gameObject.activeSelf && isHide)
            timeOutTransform.gameObject.SetActive(false);
    }
    public void ShowGoalUI(bool isHide = false)
    {
        // Both goal panels follow the distance panel's active state.
        if (!distanceToGoTransform.gameObject.activeSelf && !isHide)
        {
            ShowBtnsTween(TweenDirection.HorizontalRight, distanceToGoTransform, 0.1f, false);
            ShowBtnsTween(TweenDirection.HorizontalRight, timeLeftTransform, 0.1f, false);
        }
        else if (distanceToGoTransform.gameObject.activeSelf && isHide)
        {
            distanceToGoTransform.gameObject.SetActive(false);
            timeLeftTransform.gameObject.SetActive(false);
        }
    }

    public float GameUITimeLeftNum
    {
        get
        {
            return timeLeftNum;
        }
        set
        {
            timeLeftNum = value;
            timeLeftLabel.text = timeLeftNum.ToString("N1");
        }
    }

    public int GameUIDistanceToGoNum
    {
        get
        {
            return distanceToGoNum;
        }
        set
        {
            distanceToGoNum = value;
            distanceToGoNumLabel.text = distanceToGoNum.ToString();
        }
    }

    public int GameUIScore
    {
        get
        {
            return scoreNum;
        }
        set
        {
            scoreNum = value;
            scoreNumLabel.text = scoreNum.ToString();
        }
    }

    public void PauseOnClick()
    {
        // Pausing is allowed only while racing or in either special-mode state.
        if (Game.Instance.NowGameState != Game.GameState.Run &&
            Game.Instance.NowGameState != Game.GameState.WaitSpecialModel &&
            Game.Instance.NowGameState != Game.GameState.SpecialModel)
            return;
        // The global flag is set before the notification, and the pause button stays hidden until
        // ResetGameUI turns it back on.
        Global.m_gamePause = true;
        pause.gameObject.SetActive(false);
        RiseSdk.Instance.ShowAd("pause");
        Facade.Instance.SendNotification(Notifications.PAUSE_GAME);
    }
    public static GameUI Instance
    {
        get
        {
            // Falls back to a scene search when accessed before Awake has set the field.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameUI)) as GameUI;
            }
            return _instance;
        }
    }
}
