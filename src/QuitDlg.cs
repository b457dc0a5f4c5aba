using UnityEngine;
/// <summary>
/// 退出游戏对话框
/// </summary>
public class QuitDlg : ConfirmDlg
{
    /// <summary>
    /// 确定按钮回调方法
    /// </summary>
    protected override void OnConfirm()
    {
        Hide();
        // After hiding, the rating page opens only when voting is enabled in the SDK config.
        if (RiseSdkConf.voteOn)      //如果开启了投票
            Application.OpenURL(RiseSdkConf.voteUrl);   //打开投票网页
    }

    /// <summary>
    /// 确定退出
    /// </summary>
    protected void OnExit()
    {
        Application.Quit();        //应用程序退出
    }

    /// <summary>
    /// 按键回调方法
    /// </summary>
    /// <param name="obj"></param>
    public override void OnBtnClick(GameObject obj)
    {
        switch (obj.name)   //根据按键对象名称选择
        {
            case "cancelBtn":
                OnCancel();     //对话框隐藏
                break;
            case "confirmBtn":
                // The confirm button quits the app directly instead of running OnConfirm.
                OnExit();      //应用退出
                break;
            case "moreBtn":
                RiseSdk.Instance.ShowMore();    //显示更多游戏
                break;
        }

    }

}
