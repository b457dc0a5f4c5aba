/*
 * Runs one round of the motorcycle game from a component on the scene camera. Start records the
 * camera and skybox starting poses. InitGame then loads the selected bike, resets the counters and
 * enters Countdown, and StartGame switches to Run. While the global pause flag is clear, Update
 * dispatches on the current state: Run updates traffic, items, HUD, goals and ground, and after a
 * configured number of goals play moves through WaitSpecialModel into SpecialModel and back to
 * Run. The public follow methods share cameraMove and followDisAdd with the shake tween, and
 * GameMediator calls into this class for restart, continue and menu.
 */
using UnityEngine;
using IceEngine.Utils;
using IceEngine.Patterns;

public class Game : MonoBehaviour
{

    /// <summary>
    /// Inspector tuning for the camera: follow, pull-back and field-of-view widening as the bike
    /// speeds up, and the position shake applied while driving.
    /// </summary>
    [System.Serializable]
    public class CameraSet
    {
        /**
         *MainCamera
         * */
        public Camera sceneCamera;

        /**
         * 左右移动相机是否跟随
         * */
        [Tooltip("左右移动相机是否跟随")]
        public bool followMoveX = true;
        /**
         * 左右移动相机是否旋转
         * */
        [Tooltip("左右移动相机是否旋转")]
        public bool followRotate;

        /**
         * 加速减速相机向后向前最大距离
         * */
        [Tooltip("加速减速相机向后向前最大距离")]
        public float followMaxMoveDis = 5;
        /**
         * 加速减速相机向前向后变化速度
         * */
        [Tooltip("加速减速相机向前向后变化速度")]
        public float followMoveSpeed = 2;

        /**
         * 加速field of view最大变化值
         **/
        [Tooltip("加速field of view最大变化值")]
        public float followFOVMaxAddDis = 10;
        /**
         * 加速field of view变化速度
         * */
        [Tooltip("加速field of view变化速度")]
        public float followFOVAddSpeed = 3;

        /**
         * 是否震动相机
         **/
        [Tooltip("是否震动相机")]
        public bool shake = false;

        /**
         * 相机震动间隔时间
         **/
        [Tooltip("相机震动间隔时间")]
        public float shakeTime = 0.1f;
        /**
         * 相机震动位置
         **/
        [Tooltip("相机震动位置")]
        public Vector3 shakeVector3 = new Vector3(0.0015f, 0.0015f, 0f);

    }

    private static Game _instance;

    /// <summary>
    /// Searches the scene only while the static is null. Awake assigns it directly and OnDestroy
    /// clears it, so a lookup after destruction searches again.
    /// </summary>
    public static Game Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Game)) as Game;
            }
            return _instance;
        }
    }

    /// <summary>
    /// Replaced by LoadMyMoto and ChangeMyMoto. Every camera, HUD and goal update reads speed and
    /// position through it, and Start sets it before any Update reaches Run.
    /// </summary>
    [HideInInspector]
    public MotoControl myMotoControl;
    private GameObject myMoto;
    private Transform myMotoTrans;
    /// <summary>
    /// Spawn position of the current bike, subtracted in UpdateCamera so the camera's z offset is
    /// measured from where the bike started.
    /// </summary>
    private Vector3 myMotoInitPos;

    /**
    * camera
    * */
    private Transform cameraTrans; //the "scene camera" transform connected with me.
    /// <summary>
    /// Captured once in FirstInitGame. InitGame and WatchAdContinue restore from these values, and
    /// the speed follow methods widen and narrow the field of view relative to
    /// cameraInitFieldOfView.
    /// </summary>
    private Vector3 cameraInitPos;
    private Vector3 cameraInitEulerAngles;
    private float cameraInitFieldOfView;

    /**
    * sky box
    * */
    public Transform skybox;
    private Vector3 skyboxInitPos;
    private Vector3 skyboxInitEulerAngles;

    /**
     * distance in game now
     **/
    [HideInInspector]
    public float myMotoDriveDistance;

    /**
     * the gold you collected in game now
     **/
    [HideInInspector]
    public float gold;

    /**
     * 当前关卡
     * */
    private int goalLevel = -1;
    /// <summary>
    /// Goal index at which the special mode last started, with -1 meaning never. UpdateGoalUI
    /// counts the goals passed since then against Global.goalNumToSpecialModel.
    /// </summary>
    private int goalSpecialModelLevel = -1;

    /**
     * 当前关卡的时间和距离
     * */
    private float goalTime;
    /// <summary>
    /// Progress within the current goal. It is zeroed together with goalTime whenever a goal
    /// completes.
    /// </summary>
    private float goalDistance;

    /**
     * 当前选择的摩托车
     **/
    private int selectCar;

    public CameraSet cameraSet;//the set of some camera's effect

    /// <summary>
    /// True while a shake tween runs, so Update does not start a new shake every frame.
    /// </summary>
    private bool isShakeCamera;


    private float cameraRotateZ;

    /// <summary>
    /// Last computed follow position. The shake's completion handler snaps the camera back to it so
    /// the shake offset does not accumulate.
    /// </summary>
    private Vector3 cameraMove;

    /**
     * 相机随着速度前后移动距离
     * */
    private float followDisAdd;
    /**
     * 相机随着速度fieldOfView移动调节
     * */
    private float fieldOfViewAdd;
    /**
    * 相机随着速度改变可转角度
    * */
    private float rotateCameraTime;

    /**
    * 游戏中计时
    * */
    private float gameTime;

    /**
     * 游戏状态
     **/
    public enum GameState
    {
        Run,
        WaitSpecialModel,
        SpecialModel,
        Over,
        AfterCollide,
        Countdown,
        // rotate camera and sphere after game over
        OverRotateCamera,
        PlayDeathAnimation,
        TimeOut,
    }

    /**
     * 等待特技触发
     * */
    private bool isWaitSpecialModel;
    /// <summary>
    /// Seconds counted down in WaitSpecialModel before the special mode starts. It goes back to 5
    /// when it expires or when the run is reset.
    /// </summary>
    private float waitSpecialModelTime = 5.0f;
    /**
     * 开始特技模式
     * */
    private bool isStartSpecialModel;
    /** 
     * 特技模式距离
     * */
    private float lastSpecialModelDistance;
    /**
     * 抢金币时间
     **/
    private float specialModelTime;

    private GameState _nowGameState;

    /// <summary>
    /// 设置当前游戏状态.
    /// </summary>
    /// <value>The now game state.</value>
    public GameState NowGameState
    {
        get { return _nowGameState; }
        // Side effects run before the field is stored. Countdown clears the global pause flag.
        // Over sets it, which makes Update return early, hides the HUD and asks for the
        // continue-with-ad dialog. Other states only store the value.
        set
        {
            switch (value)
            {
                case GameState.Run:
                    break;
                case GameState.Countdown:
                    Global.m_gamePause = false;
                    break;
                case GameState.Over:
                    Global.m_gamePause = true;
                    GameUI.Instance.HideGameUI(false);
                    Facade.Instance.SendNotification("showWatchAd");
                    break;
                case GameState.AfterCollide:
                    break;
            }
            _nowGameState = value;
        }
    }

    /// <summary>
    /// Claims the singleton before any Start runs and schedules ShowBanner through IceTimer.
    /// </summary>
    void Awake()
    {
        _instance = this;
        IceTimer.Start(1f, 1, null, ShowBanner, true);
    }
    void Start()
    {
        Application.targetFrameRate = Global.Instance.frameRate;
        FirstInitGame();
    }

    void Update()
    {

        // While paused, nothing here advances, including runTime and the OverRotateCamera fall.
        if (Global.m_gamePause)
        {
            return;
        }

        LocalDB.runTime += Time.deltaTime;
        switch (_nowGameState)
        {
            case GameState.Run:
                // A shake restarts as soon as the previous one completes, so with shake enabled
                // the camera trembles continuously while driving.
                if (!isShakeCamera)
                {
                    ShakeCamera();
                }
                UpdateNpcCar();
                UpdateItem();
                UpdateGameUI();
                UpdateGoalUI();
                GameScene.Instance.UpdateGround();
                break;

            case GameState.WaitSpecialModel:
                if (!isShakeCamera)
                {
                    ShakeCamera();
                }
                WaitSpecialModelTime();
                UpdateWaitSpecialModelUI();
                GameScene.Instance.UpdateGround();
                break;

            case GameState.SpecialModel:
                if (!isShakeCamera)
                {
                    ShakeCamera();
                }

                UpdateNpcGoldCar();
                UpdateSpecialModelUI();
                GameScene.Instance.UpdateGround();
                break;

            // Moves straight on to PlayDeathAnimation. That state and TimeOut have no case here,
            // so this component does nothing per frame until its state is changed from outside.
            case GameState.AfterCollide:
                NowGameState = GameState.PlayDeathAnimation;
                break;
            case GameState.Countdown:
                break;
            case GameState.OverRotateCamera:
                // The fall continues until the camera drops below y = 1. Then rotateCameraTime is
                // reset for the next use, and Over pauses the game.
                if (cameraTrans.position.y>=1f)
                {
                    RotateCamera();
               }else{
                    rotateCameraTime = 0;
                    NowGameState = GameState.Over;
                }
                
                break;
        }
    }


    /// <summary>
    /// Kills any tween on the camera transform first so shakes never stack. With shake off it does
    /// nothing and isShakeCamera stays false.
    /// </summary>
    private void ShakeCamera()
    {
        if (cameraSet.shake)
        {
            isShakeCamera = true;
            Go.killAllTweensWithTarget(cameraTrans);
            Go.to(cameraTrans, cameraSet.shakeTime, new GoTweenConfig().shake(cameraSet.shakeVector3, GoShakeType.Position, 1, true)).setOnCompleteHandler((c) =>
            {
                isShakeCamera = false;
                // Snaps back to the last follow position when the shake ends, so the offset does
                // not drift.
                cameraTrans.position = cameraMove;
            });
        }
    }

    private void UpdateCamera()
    {
        if (cameraSet.followRotate)
        {
            //rotate camera when change direction
            if (myMotoControl.motoAxis == MotoControl.MotoAxis.Y)
            {
                // When motoAxis is Y the bike's roll is mirrored, so a 30 degree roll turns the
                // camera to 330.
                cameraRotateZ = 360 - myMotoControl.transform.eulerAngles.z;
            }
            else
            {
                cameraRotateZ = myMotoControl.transform.eulerAngles.z;
            }
            cameraTrans.eulerAngles = new Vector3(cameraTrans.eulerAngles.x, cameraTrans.eulerAngles.y, cameraRotateZ);
        }

        if (cameraSet.followMoveX)
        {
            cameraMove.x = myMotoTrans.position.x;
        }
        else
        {
            cameraMove.x = 0f;
        }

        cameraMove.y = cameraInitPos.y + myMotoTrans.position.y;
        // z trails the bike by the absolute starting camera z plus the pull-back. For example,
        // bike at 100, camera started at -8, bike started at 0 and followDisAdd 2 give 100 - 8 - 0
        // - 2 = 90.
        cameraMove.z = myMotoTrans.position.z - Mathf.Abs(cameraInitPos.z) - myMotoInitPos.z - followDisAdd;
        cameraTrans.position = cameraMove;

        // set sky box
        skybox.position = new Vector3(skyboxInitPos.x, skyboxInitPos.y, skyboxInitPos.z + cameraTrans.position.z);
        // The skybox keeps its initial x and y and only tracks camera z. Its rotation is reset on
        // every call so camera roll never tilts it.
        skybox.eulerAngles = skyboxInitEulerAngles;
    }

    /**
     * normal velocity，set camera default position
     * */
    public void CameraNormalFollow()
    {
        // Drops the pull-back to zero at once, unlike CameraSpeedDownFollow, which eases it. The
        // field of view is left unchanged.
        followDisAdd = 0f;
        UpdateCamera();
    }

    /**
     * velocity up，camera draw back
     * */
    public void CameraSpeedUpFollow()
    {
        // Pull-back grows by followMoveSpeed per second up to followMaxMoveDis. With the defaults
        // of 2 and 5, full pull-back takes about 2.5 seconds.
        if (followDisAdd < cameraSet.followMaxMoveDis)
        {
            followDisAdd += Time.deltaTime * cameraSet.followMoveSpeed;
        }
        else
        {
            followDisAdd = cameraSet.followMaxMoveDis;
        }

        // The field of view widens at followFOVAddSpeed per second until it reaches the initial
        // value plus followFOVMaxAddDis. With the defaults, adding 10 degrees at 3 per second
        // takes about 3.3 seconds.
        if (cameraSet.sceneCamera.fieldOfView < cameraInitFieldOfView + cameraSet.followFOVMaxAddDis)
        {
            fieldOfViewAdd = Time.deltaTime * cameraSet.followFOVAddSpeed;
        }
        else
        {
            fieldOfViewAdd = 0f;
        }
        cameraSet.sceneCamera.fieldOfView += fieldOfViewAdd;
        UpdateCamera();
    }

    /**
     * velocity down，camera get closed
     * */
    public void CameraSpeedDownFollow()
    {
        // Mirrors CameraSpeedUpFollow, easing the pull-back toward zero and the field of view
        // toward its initial value at the same rates.
        if (followDisAdd > 0)
        {
            followDisAdd -= Time.deltaTime * cameraSet.followMoveSpeed;
        }
        else
        {
            followDisAdd = 0;
        }

        if (cameraSet.sceneCamera.fieldOfView > cameraInitFieldOfView)
        {
            fieldOfViewAdd = Time.deltaTime * cameraSet.followFOVAddSpeed;
        }
        else
        {
            fieldOfViewAdd = 0;
        }

        cameraSet.sceneCamera.fieldOfView -= fieldOfViewAdd;
        UpdateCamera();
    }

    /// <summary>
    /// Moves the camera along a vector tilted 70 degrees about x, scaled by bike speed, while a
    /// downward term grows with elapsed time, so the path arcs down. The camera also pitches
    /// forward, faster when the bike is above 100 speed.
    /// </summary>
    private void RotateCamera()
    {
        float downAspeed = -10f;
        // Above 120, speed adds an extra 1% of (speed - 100). At 150 this gives 15 + 0.5 = 15.5;
        // at 100 it gives just 10.
        float driveAspeed = (myMotoControl.MotoMoveSpeed > 120) ? ((myMotoControl.MotoMoveSpeed) * 0.1f) + ((myMotoControl.MotoMoveSpeed - 100) * 0.01f) : ((myMotoControl.MotoMoveSpeed) * 0.1f);
        float downAngle = 70;
        Vector3 downVector = Vector3.zero;
        Vector3 driveVector = Quaternion.Euler(new Vector3(downAngle, 0f, 0f)) * Vector3.up * driveAspeed;
        // rotateCameraTime is incremented inline, so after t seconds the downward speed is -10t.
        downVector.y = downAspeed * (rotateCameraTime += Time.deltaTime);

        // transform is the same object as cameraTrans, so this moves the camera.
        transform.position += (driveVector + downVector) * Time.deltaTime;
        if (myMotoControl.MotoMoveSpeed > 100)
        {
            cameraTrans.Rotate(new Vector3(Time.deltaTime * 250f, 0f, 0f));
        }
        else
        {
            cameraTrans.Rotate(new Vector3(Time.deltaTime * 100f, 0f, 0f));
        }
    }

    /// <summary>
    /// Only audio sources under the current bike are updated.
    /// </summary>
    public void ChangeSoundVolume()
    {
        foreach (AudioSource sound in myMotoControl.GetComponentsInChildren<AudioSource>())
            sound.volume = LocalDB.soundVolume;
    }

    private void UpdateGameUI()
    {
        gameTime += Time.deltaTime;
        // Distance integrates speed times frame time, so its units follow the bike's speed units.
        myMotoDriveDistance += myMotoControl.MotoMoveSpeed * Time.deltaTime;

        // Time is shown in milliseconds, and distance is shown divided by 1000.
        GameUI.Instance.GameUITime = (int)(gameTime * 1000f);
        GameUI.Instance.GameUIDistance = myMotoDriveDistance / 1000;
        GameUI.Instance.GameUISpeed = myMotoControl.MotoMoveSpeed;
        GameUI.Instance.GameUIGold = gold;
        // Score is 375 per 1000 distance units. For example, 2000 units give 2 * 37.5 * 10 = 750.
        GameUI.Instance.GameUIScore = (int)(myMotoDriveDistance / 1000f * 37.5 * 10d);
    }

    private void UpdateGoalUI()
    {
        // Completion is read from the slider value written on the previous frame, so a finished
        // goal is handled one frame after the bar fills.
        if (GameUI.Instance.GameUIDistanceToGoSlider >= 1)
        {
            goalDistance = 0;
            goalTime = 0;
            goalLevel++;
            // Special mode starts every goalNumToSpecialModel goals. With a threshold of 2, it
            // triggers when goalLevel becomes 2 (2 - 1 - (-1) = 2) and again at 4 (4 - 1 - 1 = 2).
            if (goalLevel - 1 - goalSpecialModelLevel >= Global.Instance.goalNumToSpecialModel)
            {
                goalSpecialModelLevel = (goalLevel - 1);
                GameUI.Instance.ShowGoalUI(true);
                JudgeSpecialModel();
            }
            else
            {
                UpdateCheckPoint();
            }
        }

        // new goal
        goalDistance += myMotoControl.MotoMoveSpeed * Time.deltaTime;
        // Past the last configured goal, the last entry's distance and time are reused.
        GameUI.Instance.GameUIDistanceToGoSlider = goalDistance / ((goalLevel >= Global.Instance.goal.Count) ? Global.Instance.goal[Global.Instance.goal.Count - 1].distance : Global.Instance.goal[goalLevel].distance);
        GameUI.Instance.GameUIDistanceToGoNum = (int)(((goalLevel >= Global.Instance.goal.Count) ? Global.Instance.goal[Global.Instance.goal.Count - 1].distance : Global.Instance.goal[goalLevel].distance) - goalDistance);

        // time left
        goalTime += Time.deltaTime;
        GameUI.Instance.GameUITimeLeftSlider = 1f - goalTime / ((goalLevel >= Global.Instance.goal.Count) ? Global.Instance.goal[Global.Instance.goal.Count - 1].time : Global.Instance.goal[goalLevel].time);
        GameUI.Instance.GameUITimeLeftNum = ((goalLevel >= Global.Instance.goal.Count) ? Global.Instance.goal[Global.Instance.goal.Count - 1].time : Global.Instance.goal[goalLevel].time) - goalTime;

        // When time runs out, the bike enters its time-out state and the game moves to TimeOut,
        // which Update does not handle, so the per-frame run updates stop.
        if (GameUI.Instance.GameUITimeLeftSlider <= 0)
        {
            GameUI.Instance.ShowTimeOut(false);
            myMotoControl.TimeOutState();
            NowGameState = GameState.TimeOut;
        }
    }

    /// <summary>
    /// Places the next checkpoint one goal distance ahead of the bike's current z, using the same
    /// last-entry fallback.
    /// </summary>
    private void UpdateCheckPoint()
    {
        float goalMoveZ = (goalLevel >= Global.Instance.goal.Count) ? Global.Instance.goal[Global.Instance.goal.Count - 1].distance : Global.Instance.goal[goalLevel].distance;
        GameScene.Instance.GetCheckPoint(new Vector3(0f, 0f, myMotoControl.transform.position.z + goalMoveZ));
    }

    /// <summary>
    /// Adds the goal time.
    /// </summary>
    /// <param name="time">Time.</param>
    public void AddGoalTime(float time)
    {
        // Extra time lowers the elapsed goal time, floored at 0. For example, 8 elapsed minus 10
        // added gives 0, not -2.
        goalTime = (goalTime - time >= 0) ? goalTime - time : 0;
    }

    private void UpdateWaitSpecialModelUI()
    {
        // Time and distance keep counting during the wait.
        UpdateGameUI();
        GameUI.Instance.GameUISpecialModelDistance = 0;

        GameUI.Instance.ShowSpecialModel(true, false);
    }

    private void UpdateSpecialModelUI()
    {
        UpdateGameUI();

        GameUI.Instance.GameUISpecialModelDistance = 0;
        // Remaining special time in milliseconds. A 10 second limit with 3.5 seconds elapsed shows
        // 6500.
        GameUI.Instance.GameUISpecialModelTime = (int)((myMotoControl.specialModelTime * 1000f - specialModelTime * 1000f));
    }
    private void UpdateNpcCar()
    {
        NpcCarManager.Instance.UpdateActiveCars(cameraTrans.position.z);
        // Existing cars follow the camera z every frame, but new cars are generated only every
        // tenth frame.
        if (Time.frameCount % 10 == 0)
        {
            NpcCarManager.Instance.GenerateNpcCars();
        }
    }

    /// <summary>
    /// judge whether can get into special game state
    /// </summary>
    private void JudgeSpecialModel()
    {
        // These flags persist into WatchAdContinue, which uses them to resume the right phase
        // after a death.
        isWaitSpecialModel = true;
        NowGameState = GameState.WaitSpecialModel;

        GameUI.Instance.ShowSpecialModel(false, false);
        GameUI.Instance.GameUISpecialModelTime = (int)(myMotoControl.specialModelTime * 1000f);
    }

    private void WaitSpecialModelTime()
    {
        // During the wait, existing cars and items keep updating, but nothing new is generated.
        NpcCarManager.Instance.UpdateActiveCars(cameraTrans.position.z);
        ItemManager.Instance.UpdateActiveItems(cameraTrans.position.z);

        if (waitSpecialModelTime <= 0f)
        {
            isStartSpecialModel = true;
            isWaitSpecialModel = false;
            // Reset here so the next wait again lasts 5 seconds.
            waitSpecialModelTime = 5f;
            NpcCarManager.Instance.GenerateNpcGoldCar();
            NowGameState = GameState.SpecialModel;
            GameUI.Instance.ShowSpecialModel(false, false);
        }
        else
        {
            waitSpecialModelTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// gain gold in special model
    /// </summary>
    private void UpdateNpcGoldCar()
    {
        ItemManager.Instance.UpdateActiveItems(cameraTrans.position.z);

        if (Time.frameCount % 10 == 0)
        {
            ItemManager.Instance.GenerateItems(true);
        }

        ItemManager.Instance.UpdateActiveSpecialModelItems(cameraTrans.position.z);

        // specialModelTime counts up to the bike's own limit, and the HUD shows the difference
        // between them.
        if (specialModelTime < myMotoControl.specialModelTime)
        {
            specialModelTime += Time.deltaTime;
        }
        else
        {
            isStartSpecialModel = false;
            lastSpecialModelDistance = myMotoDriveDistance;
            specialModelTime = 0;
            NpcCarManager.Instance.DisapearNpcGoldCar();

            GameUI.Instance.ShowSpecialModel(false, true);

            NowGameState = GameState.Run;
            // The goal that triggered the special mode skipped UpdateCheckPoint, so the checkpoint
            // is placed here when Run resumes.
            UpdateCheckPoint();
            GameUI.Instance.ShowGoalUI(false);

        }
    }

    /// <summary>
    /// reset special model time
    /// </summary>
    private void ResetSpecialModelTime()
    {
        isWaitSpecialModel = false;
        isStartSpecialModel = false;
        lastSpecialModelDistance = 0;
        specialModelTime = 0f;
        waitSpecialModelTime = 5f;
    }

    /// <summary>
    /// 游戏装备道具的更新
    /// </summary>
    private void UpdateItem()
    {
        ItemManager.Instance.UpdateActiveItems(cameraTrans.position.z);
        if (Time.frameCount % 10 == 0)
        {
            ItemManager.Instance.GenerateItems(false);
        }
    }

    /// <summary>
    /// Invoked by name through InvokeRepeating from FirstInitGame, first after 50 seconds and then
    /// every 30 seconds.
    /// </summary>
    private void GC()
    {
        SafeObjPool<GameObject>.GC();
    }

    void OnDestroy()
    {
        _instance = null;
    }

    //load player moto
    private void LoadMyMoto()
    {
        // DestroyImmediate removes the previous bike at once rather than at the end of the frame,
        // before its replacement is instantiated.
        if (myMoto != null)
        {
            DestroyImmediate(myMoto);
        }

        selectCar = LocalDB.selectCar;
        // LocalDB.selectCar indexes Global.motos directly and is also passed to InitMoto.
        myMoto = Instantiate(Global.Instance.motos[selectCar].prefab);
        myMoto.name = "MyMoto";
        myMotoControl = myMoto.GetComponent<MotoControl>();
        GameUI.Instance.UpdateGameControlUI(myMotoControl);

        myMoto.SetActive(true);

        myMotoControl.InitMoto(selectCar);
        myMotoTrans = myMotoControl.transform;
        myMotoInitPos = myMotoTrans.position;
    }

    /// <summary>
    /// change my moto
    /// </summary>
    public void ChangeMyMoto(Global.MotoType changeType)
    {
        // Swaps bikes mid-run by type. The first matching entry in Global.motos is spawned, and if
        // none matches, nothing changes.
        GameObject newMyMoto = null;
        int idx = -1;
        for (int i = 0; i < Global.Instance.motos.Count; i++)
        {
            if (Global.Instance.motos[i].type == changeType)
            {
                idx = i;
                newMyMoto = Instantiate(Global.Instance.motos[i].prefab);
                break;
            }
        }

        if (newMyMoto != null)
        {
            Vector3 lastPos = myMotoControl.transform.position;
            // hide and remove last moto and config new moto
            myMotoControl.gameObject.SetActive(false);
            Destroy(myMotoControl.gameObject);
            myMoto = newMyMoto;
            myMotoControl = newMyMoto.GetComponent<MotoControl>();
            GameUI.Instance.UpdateGameControlUI(myMotoControl);
            myMotoControl.InitMoto(idx);
            myMotoTrans = myMotoControl.transform;
            // The new prefab's spawn position becomes myMotoInitPos before the bike is moved to
            // the old bike's position, so the camera offset stays relative to the prefab's start,
            // not the swap point.
            myMotoInitPos = myMotoTrans.position;
            myMotoControl.transform.position = lastPos;
            myMotoControl.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// first init game
    /// </summary>
    private void FirstInitGame()
    {
        //init camera axis
        cameraTrans = transform;
        // cameraTrans is this component's own transform. The poses captured here are the base that
        // every reset returns to.
        cameraInitPos = cameraTrans.position;
        cameraInitEulerAngles = cameraTrans.eulerAngles;
        cameraInitFieldOfView = cameraSet.sceneCamera.fieldOfView;

        //init sky box
        skyboxInitPos = skybox.position;
        skyboxInitEulerAngles = skybox.eulerAngles;

        InvokeRepeating("GC", 50f, 30f);

        InitGame();
    }

    /// <summary>
    /// Order matters: the bike is loaded before the camera is reset, goal counters are zeroed
    /// before UpdateCheckPoint reads goalLevel, and the countdown starts last.
    /// </summary>
    public void InitGame()
    {
        LoadMyMoto();
        GameUI.Instance.ResetEffect();
        GameUI.Instance.HideGameUI(false);

        //camera
        cameraTrans.position = cameraInitPos;
        cameraTrans.eulerAngles = cameraInitEulerAngles;
        cameraSet.sceneCamera.fieldOfView = cameraInitFieldOfView;

        //sky box
        skybox.position = skyboxInitPos;
        skybox.eulerAngles = skyboxInitEulerAngles;

        Global.m_gamePause = false;
        myMotoDriveDistance = 0;
        ResetSpecialModelTime();

        gold = 0;

        goalLevel = 0;
        goalSpecialModelLevel = -1;
        goalTime = 0;
        goalDistance = 0;

        GameScene.Instance.InitScene();
        UpdateCheckPoint();

        StartCountDown();
    }

    public void StartCountDown()
    {
        NowGameState = GameState.Countdown;
        Facade.Instance.SendNotification("countdown");//show countdown
    }

    /// <summary>
    /// restart game
    /// </summary>
    public void RestartGame()
    {
        // gameTime is cleared only here, not in InitGame.
        gameTime = 0;
        gold = 0;

        GameUI.Instance.ResetGameUI(false);

        // Dispose clears scene pieces, cars and items before InitGame builds them again.
        Dispose();
        InitGame();
    }

    public void Dispose()
    {
        GameScene.Instance.DestroyGameScene();
        NpcCarManager.Instance.ClearActiveCars();
        ItemManager.Instance.ClearActiveItems();
    }

    public void StartGame()
    {
        GameUI.Instance.ResetGameUI(false);
        NowGameState = GameState.Run;
    }

    public void ResumeGame()
    {
        GameUI.Instance.ResetGameUI(true);
    }

    /// <summary>
    /// Continues a run after death by unpausing, resetting the bike and camera rotation, and
    /// returning to the phase recorded in the special-mode flags. In plain Run the goal timer
    /// restarts from zero.
    /// </summary>
    public void WatchAdContinue()
    {
        Global.m_gamePause = false;
        GameUI.Instance.ResetEffect();
        GameUI.Instance.ResetGameUI(true);
        myMotoControl.DeathContinueReset();

        cameraTrans.eulerAngles = cameraInitEulerAngles;

        myMotoControl.gameObject.SetActive(true);

        if (isWaitSpecialModel)
        {
            GameUI.Instance.ShowSpecialModel(false, false);
            NowGameState = GameState.WaitSpecialModel;
        }
        else if (isStartSpecialModel)
        {
            GameUI.Instance.ShowSpecialModel(false, false);
            NowGameState = GameState.SpecialModel;
        }
        else
        {
            goalTime = 0;
            NowGameState = GameState.Run;
        }
    }

    public void ShowBanner()
    {
        RiseSdk.Instance.ShowBanner("MB");
    }
}
