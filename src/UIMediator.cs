/*
 * Mediator for the menu scene's UI. OnRegister finds the menu dialogs under /UIRoot and the popups
 * under /Popup by fixed paths, detaches most of them with RemoveSelf and hides the vehicle
 * showroom. HandleNotification uses these fields without null checks, so OnRegister must have run
 * before any notification arrives. ListNotificationInterests names the messages the facade
 * delivers, and HandleNotification turns each one into a Show, a Hide, a sound call or a scene
 * load.
 */
using UnityEngine;
using IceEngine.Patterns;
using System.Collections.Generic;
using IceEngine.Interfaces;
/// <summary>
/// UI中体现的角色，对MainUI，PopupUI，OptionDlg等的管理
/// </summary>
public class UIMediator : Mediator
{
    public const string NAME = "UIMediator";

    /// <summary>
    /// 继承父类的构造方法
    /// </summary>
    public UIMediator() : base(NAME) { }

    //成员属性
    private AudioManager audioManager;           //音频管理
    private Loading loading;                     //加载进度
    private RankDlg rank;                        //排行榜对话框
    private SelectCarDlg selectCar;              //选车对话框
    private HelpDlg help;                        //帮助对话框
    private MainMenu main;                       //主菜单
    private NotEnoughGoldDlg notEnoughGoldDlg;   //金币不足对话框
    /// <summary>
    /// Holds the MessageDlg found at CarNotBuyDlg, which must be a ConfirmDlg subtype for the
    /// assignment to compile. It is shown when Play is pressed on a locked model.
    /// </summary>
    private ConfirmDlg motoNotPurchasedDlg;      //摩托车没有购买对话框
    private QuitDlg quitDlg;                     //退出游戏对话框
    private RateDlg rateDlg;                     //评分对话框
    private OptionDlg optionDlg;                 //设置对话框
    /// <summary>
    /// 实现抽象父类
    /// </summary>
    public override void OnRegister()
    {
        //获取当前根节点对象
        Transform anchor = GameObject.Find("/UIRoot/Camera/Anchor").transform;
        //获取主目录对象
        Transform ts = anchor.Find("MainUI");
        //获取所有对象:mainmenu，help，rankbutton，selectCar按钮，optiondlg对话框
        main = ts.Find("MainDlg").GetComponent<MainMenu>();
        help = ts.Find("HelpDlg").GetComponent<HelpDlg>();
        rank = ts.Find("RankDlg").GetComponent<RankDlg>();
        selectCar = ts.Find("SelectCarDlg").GetComponent<SelectCarDlg>();
        //设置
        optionDlg = ts.Find("OptionDlg").GetComponent<OptionDlg>();

        //Popup子窗口
        anchor = GameObject.Find("/Popup/Camera/Anchor").transform;

        //获取popup子窗中的对象:loading进度条，退出对话框，金币不足对话框，汽车未购买对话框，评分对话框
        ts = anchor.Find("PopupUI");
        loading = ts.Find("Loading").GetComponent<Loading>();
        quitDlg = ts.Find("QuitDlg").GetComponent<QuitDlg>();
        notEnoughGoldDlg = ts.Find("NotEnoughGoldDlg").GetComponent<NotEnoughGoldDlg>();
        motoNotPurchasedDlg = ts.Find("CarNotBuyDlg").GetComponent<MessageDlg>();
        rateDlg = ts.Find("RateDlg").GetComponent<RateDlg>();

        //脱离父子关系
        help.RemoveSelf();
        // main is the only dialog found here that is not detached.
        rank.RemoveSelf();
        selectCar.RemoveSelf();
        motoNotPurchasedDlg.RemoveSelf();
        quitDlg.RemoveSelf();
        notEnoughGoldDlg.RemoveSelf();
        rateDlg.RemoveSelf();
        loading.RemoveSelf();
        optionDlg.RemoveSelf();
        //不可见
        GameObject.Find("/ShowMotos").transform.Find("ShowMotosContainer").gameObject.SetActiveRecursively(false);

        // May be null; the sound cases check for that before use.
        audioManager = AudioManager.Instance;    //获取音乐对象

    }

    /// <summary>
    /// 在派发给IMediator时调用，它用来告知IMediator它感兴趣的通知名称。
    /// </summary>
    /// <returns>IList:对通知感兴趣的列表</returns>
    public override IList<string> ListNotificationInterests()
    {
        //设置对通知感兴趣的列表
        var list = new List<string>();    //列表
        // Each name here needs a matching case below. A notification left out of this list never
        // reaches HandleNotification.
        list.Add("playBgMusic");          //背景音乐
        list.Add("playSound");            //播放音乐
        list.Add("playSoundLoop");        //循环播放音乐
        list.Add("showMain");             //菜单
        list.Add("hideMain");             //隐藏
        list.Add("showHelp");             //帮助
        list.Add("hideHelp");             //隐藏帮助
        list.Add("showSelectCar");        //选择汽车
        list.Add("hideSelectCar");        //隐藏选择汽车
        list.Add("showNotEnoughGold");    //展示金币不足
        list.Add("startGame");            //游戏开始
        list.Add("soundOff");             //关掉音乐
        list.Add("loadGame");             //读取游戏
        list.Add("showExit");             //展示退出
        list.Add("showRank");             //展示排行榜
        list.Add("showRate");             //展示评级
        list.Add("showOption");           //展示选项
        list.Add("showNotPurchased");     //展示没有购买
        return list;
    }
    /// <summary>
    /// 处理关注的事件
    /// </summary>
    /// <param name="notification">接受的消息对象</param>
    public override void HandleNotification(INotification notification)
    {
        // The sound and load cases call ToString on the body, so they need a non-null body.
        object body = notification.Body;      //取得notification的对象
        string name = notification.Name;      //取得notificaiton对象的名称
        //选择case
        switch (name)
        {
            case "playBgMusic":                   //播放背景音乐
                if (audioManager != null)         //如果背景音乐对象不为空
                {
                    //播放背景音乐
                    audioManager.PlayMusic("MenuBG");    //开始播放背景音乐
                }
                break;
            case "playSound":                    //播放
                if (audioManager != null)        //如果背景音乐对象不为空
                {
                    //播放动作音效
                    audioManager.PlaySound(body.ToString());   //播放动作音效（控制器传过来的参数）
                }
                break;
            case "playSoundLoop":       //播放循环音效
                if (audioManager != null)        //如果背景音乐对象不为空
                {
                    // Same as playSound, but passes true as the second argument.
                    audioManager.PlaySound(body.ToString(), true);
                }
                break;

            //展示菜单
            case "showMain":
                main.Show();      //展示主菜单
                break;
            case "hideMain":    //隐藏菜单
                main.Hide();
                break;
            case "showHelp":    //显示帮助
                help.Show();
                break;
            case "hideHelp":    //隐藏帮助
                help.Hide();
                break;
            case "showSelectCar":    //展示选择汽车

                selectCar.Show();
                break;
            case "hideSelectCar":    //隐藏选择汽车
                selectCar.Hide();
                break;
            // Listed as an interest but handled with no action here.
            case "soundOff":       //关闭音乐
                break;
            case "loadGame":       //读取游戏
                selectCar.Hide();
                // After removal this mediator receives no further notifications. The body is the
                // scene name, such as Game_shu sent by SelectCarDlg.
                Facade.Instance.RemoveMediator(NAME);   //删除UIMediator
                loading.Load(body.ToString());          //加载游戏
                break;
            case "showRank":        //显示排行榜对话框
                rank.Show();
                break;
            case "showNotEnoughGold":     //展示金币不足对话框
                // The body is expected to be the GameObject that asked; any other body arrives as
                // null through the as cast.
                notEnoughGoldDlg.Show(body as GameObject);   //展示金币不足的对话框
                break;
            case "showNotPurchased":      //显示未购买汽车对话框

                motoNotPurchasedDlg.Show(body as GameObject);
                break;
            case "showExit":     //展示退出游戏对话框
                // The exit request goes to the SDK's exit handler; quitDlg is not shown here.
                RiseSdk.Instance.OnExit();    //调用SDK的退出对话框
                break;
            case "showRate":    //展示评级对话框
                rateDlg.Show(body as GameObject);
                break;
            case "showOption":      //显示设置对话框
                optionDlg.Show();
                break;
        }
    }
}
