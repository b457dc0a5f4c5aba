/// <summary>
/// ConfirmDlg variant whose confirm only hides the dialog, as cancel does.
/// </summary>
public class MessageDlg : ConfirmDlg
{
    protected override void OnConfirm()
    {
        Hide();
    }
}
