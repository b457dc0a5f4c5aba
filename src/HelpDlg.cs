/*
 * Routes help-screen clicks by the name of the last-hit collider: backBtn returns to the main menu
 * and closes this screen, while rate opens the rating prompt over it.
 */
using UnityEngine;
using IceEngine.Patterns;

public class HelpDlg : BaseUI
{
    void OnClick()
    {
        Facade facade = Facade.Instance;
        GameObject go = UICamera.lastHit.collider.gameObject;
        if (go.name.Equals("backBtn"))
        {
            facade.SendNotification(Notifications.SHOW_MAIN);
            Hide();
            return;
        }
        if (go.name.Equals("rate"))
        {
            facade.SendNotification(Notifications.SHOW_RATE, gameObject);
            return;
        }
    }
}
