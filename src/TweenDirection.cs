/// <summary>
/// The side a panel flies in from, or out to, in BaseUI.ShowBtnsTween.
/// </summary>
public enum TweenDirection
{
    VerticalUp,
    VerticalDown,
    HorizontalLeft,
    HorizontalRight
}
