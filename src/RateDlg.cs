using UnityEngine;
/// <summary>
/// 进行评分方法
/// </summary>
public class RateDlg : ConfirmDlg
{
    protected override void OnConfirm()     //确认评分
    {
        if (RiseSdkConf.voteOn)        //如果开启了投票
            Application.OpenURL(RiseSdkConf.voteUrl);  //联网打开网页投票

        // The base confirm runs after the rating page has been opened.
        base.OnConfirm();
    }
}
