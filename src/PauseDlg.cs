/*
 * Runs the in-game pause menu. Show sets the global pause flag, records each button's resting
 * position the first time it runs, and flies the buttons in from the left, staggered by index.
 * BtnOnClick turns button names into facade notifications and clears Global.m_gamePause for resume
 * and restart. Hide only deactivates the object; the _Hide coroutine animates the buttons out
 * instead and needs originPositions from an earlier Show.
 */
using IceEngine.Interfaces;
using IceEngine.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 游戏暂停对话框
/// </summary>
public class PauseDlg : BasePopupUI
{
    public List<Transform> btns;   //对话框按钮列表
    /// <summary>
    /// Filled on the first Show in the same order as btns and reused afterwards, so a button moved
    /// in the scene after that still returns to its first recorded spot.
    /// </summary>
    List<Vector3> originPositions;  //原来的位置初始值
    public bool IsShow()
    {
        return !(this.gameObject && this.gameObject.activeSelf);
    }

    void Awake()
    {
        // Disables this component when it loads; the dialog's visibility is tracked through
        // selfEnabled, which reads and writes the GameObject's active state.
        enabled = false;
    }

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

    /// <summary>
    /// 展示暂停对话框
    /// </summary>
    public override void Show()
    {
        Global.m_gamePause = true;       //游戏暂停
        if (originPositions == null)     //如果没有获取初始坐标
        {
            originPositions = new List<Vector3>();
            foreach (Transform btn in btns)    //迭代每一个按键
            {
                originPositions.Add(btn.position);   //获取初始位置
            }
        }
        //为每一个按键设置动画（模拟一个飞入的动画）
        int i = 0;
        foreach (Transform trans in btns)     //迭代每一个按键
        {
            Vector3 pos = originPositions[i];  //获取初始位置
            // Later buttons start further left and take longer to arrive. Index 0 starts 1000
            // units left and tweens back in 0.3 s; index 2 starts 2000 units left and takes 0.5 s.
            pos.x -= 1000 + 500 * i;
            trans.position = pos;
            Go.to(trans, 0.3f + 0.1f * i, new GoTweenConfig().position(originPositions[i]));
            i++;
        }
        //调用自身的展示对话框方法
        base.Show();
    }
    /// <summary>
    /// 隐藏暂停对话框
    /// </summary>
    public override void Hide()
    {
        // Deactivates at once, without the fly-out tween, and leaves an already inactive dialog
        // alone.
        if (gameObject.activeSelf)           //如果活动
        {
            gameObject.SetActive(false);     //隐藏
        }
    }
    /// <summary>
    /// 协同方法，实现暂停对话框的动态隐藏效果
    /// </summary>
    /// <returns></returns>
    IEnumerator _Hide()
    {
        int i = 0;
        foreach (Transform trans in btns)       //迭代每一个按键
        {
            Vector3 pos = originPositions[i];
            pos.x -= 1000;
            // Each button moves 1000 units left in 0.2 s, started 0.1 s apart; only the last
            // button's completion deactivates the dialog.
            if (i == btns.Count - 1)        //如果是最后一个按键
            {
                Go.to(trans, 0.2f, new GoTweenConfig().position(pos)
                                .onComplete(c =>
                                {
                                    gameObject.SetActive(false);   //对象不可见
                                }));
            }
            else
            {
                Go.to(trans, 0.2f, new GoTweenConfig().position(pos));
            }
            yield return new WaitForSeconds(0.1f);
            i++;
        }
    }

    /// <summary>
    ///  按键点击事件
    /// </summary>
    /// <param name="obj">按键的对象</param>
    public void BtnOnClick(GameObject obj)
    {
        IFacade facade = Facade.Instance;        //获取门面对象，用于传递消息
        switch (obj.name)                        //选择使用的按键
        {
            case "Resume":              //继续游戏
                Global.m_gamePause = false;      //游戏继续
                Hide();                          //对话框隐藏
                facade.SendNotification("resumeGame");    //发送继续消息
                break;
            case "Menu":               //主菜单
                // Hides the parent object rather than this dialog and leaves Global.m_gamePause as
                // it is.
                transform.parent.gameObject.SetActive(false);     //父级对象隐藏
                RiseSdk.Instance.CloseBanner();                   //关闭banner广告
                facade.SendNotification("showMain");              //发送消息
                break;
            case "Restart":             //重新开始
                Global.m_gamePause = false;    //游戏继续
                Hide();                        //对话框隐藏
                facade.SendNotification("restartGame");    //发送游戏重新开始消息
                break;
            case "Option":             //选项
                gameObject.SetActive(false);     //对话框隐藏
                facade.SendNotification("showOption");   //发送展示选项对话框消息
                break;
            case "More":               //更多游戏
                RiseSdk.Instance.ShowMore();   //展示更多游戏功能
                break;
        }
    }

}
