using IceEngine.Interfaces;
using IceEngine.Patterns;
/// <summary>
/// 观看视频对话方法
/// </summary>
public class WatchAdDlg : ConfirmDlg
{

    //重写原有的OnConfirm方法
    /// <summary>
    /// 确定观看视频
    /// </summary>
    protected override void OnConfirm()
    {
        // Removing before adding keeps one handler, so repeated confirms reward once.
        RiseSdkListener.GetRewardAdSuccessEvent -= WatchAdSuccess;  //先取消订阅，防止重复
        RiseSdkListener.GetRewardAdSuccessEvent += WatchAdSuccess;  //观看视频如果成功，触发WatchAdSuccess方法
        RiseSdk.Instance.ShowRewardAd();     //展示视频广告
    }
    /// <summary>
    /// 取消按钮处理
    /// </summary>
    protected override void OnCancel()
    {
        // Declining the video ends the game instead of continuing; a video that was closed or failed
        // before it must not continue the game later.
        RiseSdkListener.GetRewardAdSuccessEvent -= WatchAdSuccess;
        Hide();         //对话框隐藏
        Facade.Instance.SendNotification("gameOver");    //发送游戏结束消息
    }
    /// <summary>
    /// 成功观看视频的回调方法
    /// </summary>
    /// <param name="gold">视频奖励数值</param>
    void WatchAdSuccess(int gold)
    {
        // Unsubscribes first so later rewards, such as those from the free-coin button, do not
        // continue this game.
        RiseSdkListener.GetRewardAdSuccessEvent -= WatchAdSuccess;    //如果视频观看成功，不继续触发WatchAdSuccess方法
        RiseSdk.Instance.Toast("WatchDlg:Watch Ad Success", true);    //展示Toast消息
        Hide();        //隐藏对话框
        // The reward amount is ignored; success only sends the continue message.
        Facade.Instance.SendNotification("watchAdContinue");   //发送继续游戏的消息
    }
}
