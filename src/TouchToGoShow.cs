/*
 * Shows a start prompt whose Hint child slides in from x 1500 to its resting position. The
 * component's Update stays disabled until the slide has finished.
 */
using UnityEngine;
using IceEngine.Patterns;

/// <summary>
/// 以Touch to Go和Close形式显示开始页面
/// </summary>
public class TouchToGoShow : BasePopupUI
{
    private Transform hint;    //hint对象
    private static Vector3 hintOriginalPos;  //hint的初始位置
    /// <summary>
    /// Static, so the resting position is captured once, on the first Show, before any tween has
    /// moved the hint; later shows animate to that same spot.
    /// </summary>
    private static bool isSavedOriginalPos = false;   //是否保存了位置
    private bool startCountDown;      //开始计时
    /// <summary>
    /// 展示TouchToGo对话框
    /// </summary>
    public override void Show()
    {
        base.Show();      //原有的对话框展示法
        enabled = false;      //停用Update
        Transform t = transform;   //获取本级对象的Transform对象
        hint = t.Find("Hint");    //获取hint对象
        if (!isSavedOriginalPos)
        {
            isSavedOriginalPos = true;
            hintOriginalPos = hint.position;          //hint对象的位置
        }
        //设置起始位置
        hint.position = new Vector3(1500, hintOriginalPos.y, 0);
        //缓动效果
        Go.to(hint, 0.4f, new GoTweenConfig().position(hintOriginalPos).setEaseType(GoEaseType.BackOut)
                        .onComplete(c =>    //done
                        {
                            enabled = true;   //启用Update
                                              //设置z轴的位置
                            Vector3 pos = this.hint.transform.position;
                            // Each arrival ends one unit below the saved z. Every Show restarts
                            // from the saved position, so the offset does not build up.
                            pos.z--;
                            this.hint.transform.position = pos;
                        })
           );


    }

    #region 函数 Hide
    /// <summary>
    /// 原有对话框隐藏方法
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }

    #endregion

    #region 函数 Update
    void Update()
    {
        // Sets parentEnabled back to true whenever it reads false while this component is enabled.
        if (!parentEnabled)     //父级对象不可见
        {
            //重新分配父级可见性
            parentEnabled = true;
        }
        if (!Global.m_gamePause && !startCountDown && Input.GetMouseButtonDown(0))   //如果游戏未暂停，没有倒计时，点击了鼠标左键
        {
        }
    }
    #endregion

}
