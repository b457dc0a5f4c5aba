using IceEngine.Interfaces;
using IceEngine.Patterns;
using UnityEngine;
using System;
/// <summary>
/// GameOver对话方法
/// </summary>
public class OverDlg : BasePopupUI
{
    /// <summary>
    /// Created lazily on the first Show from the highScore transform and reused for every later
    /// game over.
    /// </summary>
    private HighScore high;          //最高分的UI对象

    public Transform panel;          //对话框
    public Transform highScore;      //最高分
    public Transform submitText;     //提交
    public Transform submit;         //提交
    private float panelWidth;        //对话框宽度
    /// <summary>
    /// Static, so the resting position is captured once per run and shared by every instance; later
    /// Shows slide back to that same spot.
    /// </summary>
    private static Vector3 panelInitialPos;
    private static bool isInitPanelPos = false;

    /// <summary>
    /// 展示gameover对话内容
    /// </summary>
    public override void Show()
    {
        RiseSdk.Instance.ShowAd("passlevel");        //播放广告
        background.SetActive(true);                  //背景显示
        panel.gameObject.SetActive(true);            //对话框显示
        // The resting position must be read before the panel is moved to its start point below, or
        // the off-screen point would be saved as home.
        if (!isInitPanelPos)
        {
            isInitPanelPos = true;                   //已经初始化过了
            panelInitialPos = panel.position;        //初始位置
        }
        submitText.gameObject.SetActive(true);
        submit.gameObject.SetActive(true);
        // The collider width is measured once; zero means it has not been read yet.
        if (panelWidth <= 0)      //如果小于0
        {
            //取得BoxCollider
            panelWidth = panel.GetComponent<BoxCollider>().bounds.size.x;
        }
        if (high == null)        //ui为空
        {
            high = new HighScore(highScore);
        }

        //设置下降时的起始位置
        panel.position = new Vector3(0, 1400, 0);
        //启动缓动，做下降动画
        Go.to(panel, 0.3f,
                      new GoTweenConfig().position(panelInitialPos).setEaseType(GoEaseType.BackOut)
                            .onComplete(c =>
                            {
                                //原对话框显示方法
                                base.Show();
                                // Setting this adds the round's gold to LocalDB and saves, once a round.
                                high.active = true;   //ui对象可见
                            })
                      );

    }
    /// <summary>
    /// 隐藏gameover对话框
    /// </summary>
    public override void Hide()
    {
        //设置上升时的结束位置
        Go.to(panel, 0.3f,
                      new GoTweenConfig().position(new Vector3(0, 1400, 0)));
        //原隐藏对话框方式
        base.Hide();
    }
    /// <summary>
    /// 判断gameover对话框是否显示
    /// </summary>
    /// <returns>对话框的显示状态</returns>
    public bool IsShow()
    {
        // Returns true when the object is missing or inactive, so the value is the opposite of
        // what the name reads.
        return !(this.gameObject && this.gameObject.activeSelf);
    }

    #region 内部类定义：最高分
    /// <summary>
    /// UI类：highScore对象，显示最高分，分数和金币
    /// </summary>
    class HighScore
    {
        public Transform trans;   //highScore对象
        public bool isGoldAdded;  // this round's gold is already in LocalDB

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="trans">highScore对象Transform</param>
        public HighScore(Transform trans)
        {
            this.trans = trans;
        }
        //设定highScore对象是否可见
        public virtual bool active
        {
            set
            {
                trans.gameObject.SetActive(value);
                // Labels and the coin credit are only touched when shown; hiding leaves LocalDB
                // unchanged.
                if (value)     //如果活动的
                {
                    trans.Find("HighScore").GetComponent<UILabel>().text = GameUI.Instance.HighScore.ToString();
                    trans.Find("Score").GetComponent<UILabel>().text = GameUI.Instance.GameUIScore.ToString();  //设置过关的分数
                    int gold = (int)GameUI.Instance.GameUIGold;        //获取本次金币数量
                    // Gold is added to the stored total and saved right away, before the label
                    // shows this round's amount; showing the round again (back from Options) adds nothing.
                    if (!isGoldAdded)
                    {
                        isGoldAdded = true;
                        LocalDB.gold += gold;
                        LocalDB.save();
                    }
                    trans.Find("Gold").GetComponent<UILabel>().text = gold.ToString();   //本次金币
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 按键回调方法
    /// </summary>
    /// <param name="obj">按键对象</param>
    public void BtnOnClick(GameObject obj)
    {
        IFacade facade = Facade.Instance;          //传递消息
        switch (obj.name)
        {
            case "Menu":             //主菜单
                Hide();
                RiseSdk.Instance.CloseBanner();      //关闭banner广告
                facade.SendNotification("showMain");
                break;
            case "Restart":          //重玩
                // Deactivated directly rather than through Hide, so no slide-out tween runs before
                // the restart message.
                gameObject.SetActive(false);
                high.isGoldAdded = false;
                facade.SendNotification("restartGame");
                break;
            case "Option":           //设置
                gameObject.SetActive(false);
                facade.SendNotification("showOption");
                break;
            case "Submit":           //提交
                Commit();
                break;
            case "Box":              //显示自定义广告
                RiseSdk.Instance.ShowAd("custom");
                break;
        }
    }

    /**
              * 提交
              */
    private void Commit()
    {
        // Both input and button are hidden first so the same score can be submitted only once per
        // Show.
        submitText.gameObject.SetActive(false);
        submit.gameObject.SetActive(false);
        //获取输入的名字
        string value = submitText.GetComponent<UIInput>().value;
        //保存提交的内容
        LocalDB.addScore(value == "Enter Name" || value == String.Empty || value == null ? Global.Instance.defaultPlayerName : value, GameUI.Instance.GameUIScore);
        // Restores the placeholder so the next Show starts with the hint text.
        submitText.GetComponent<UIInput>().value = "Enter Name";       //设置UIInput的value字段为“Enter Name”
    }

}
