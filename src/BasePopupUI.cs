using UnityEngine;

/// <summary>
/// A popup whose background is shown and hidden with it.
/// </summary>
public class BasePopupUI : BaseUI
{
    public GameObject background;

    public override void Show()
    {
        base.Show();
        background.SetActive(true);
    }

    public override void RemoveSelf()
    {
        background.SetActive(false);
        base.RemoveSelf();
    }
}
