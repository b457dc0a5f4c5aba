using UnityEngine;
using IceEngine.Patterns;

public class NotEnoughGoldDlg : ConfirmDlg
{
    protected override void OnConfirm()
    {
        // Removed first so repeated offers never leave the handler registered twice and pay twice.
        RiseSdkListener.GetRewardAdSuccessEvent -= NEGDGetFreeCoinSuccess;
        RiseSdkListener.GetRewardAdSuccessEvent += NEGDGetFreeCoinSuccess;
        RiseSdk.Instance.ShowRewardAd();
        Hide();
    }

    public override void Show(GameObject parent)
    {
        base.Show(parent);
    }

    // A video that was closed or failed leaves the handler on; it goes with the dialog, so a reward in
    // another scene does not reach it.
    void OnDestroy()
    {
        RiseSdkListener.GetRewardAdSuccessEvent -= NEGDGetFreeCoinSuccess;
    }

    private void NEGDGetFreeCoinSuccess(int gold)
    {
        // Unsubscribes before crediting so a later reward is not also taken by this dialog.
        RiseSdkListener.GetRewardAdSuccessEvent -= NEGDGetFreeCoinSuccess;
        if (gold>0)
        {
            // Only a positive amount is credited and saved; 0 or less is ignored.
            LocalDB.gold += gold;
            LocalDB.save();
            SelectCarDlg.Instance.UpdateSelectCarDlgGold();
            RiseSdk.Instance.Toast("NotEnoughGoldDlg:You have got $" + gold + ".", true);
        }
    }
}
