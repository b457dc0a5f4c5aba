using UnityEngine;

/// <summary>
/// Popup that slides in from above and disables every BoxCollider under the parent it was opened
/// over until it has fully slid away.
/// </summary>
public class ConfirmDlg : BasePopupUI
{
    private GameObject parent;
    public virtual void Show(GameObject parent)
    {
        base.Show();
        this.parent = parent;
        SetParentBtnEnabled(false);

        // Starts 1200 units above the centre so the tween drops it into view; Hide tweens back to
        // the same height.
        transform.localPosition = new Vector3(0, 1200f, -1f);
        Go.to(transform, 0.3f, new GoTweenConfig()
                .localPosition(new Vector3(0, 0, 0))
                .setEaseType(GoEaseType.BackOut)//BackOut makes the ConfirmDlg appear be a little more outer than others. It looks better.
            );
    }

    ///<summary>
    ///just hide without recover main button.parent's button recover until ConfirmDlg has totally disappeared(Which happens in RemoveSelf()) 
    ///</summary>
    public override void Hide()
    {
        Go.to(transform, 0.2f, new GoTweenConfig()
            .localPosition(new Vector3(0, 1200f, 0))
            .onComplete((c) =>
            {
                RemoveSelf();
            })
        );
    }

    public virtual void OnBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "confirmBtn"://OK,IAW,Confirm
                OnConfirm();
                break;
            case "cancelBtn"://Cancel
                OnCancel();
                break;
        }
    }

    private void SetParentBtnEnabled(bool value)
    {
        if (parent == null)
            return;

        // Only colliders on active objects are toggled; inactive children are not included.
        BoxCollider[] colliders = parent.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider collider in colliders)
        {
            collider.enabled = value;
        }
    }

    /// <summary>
    /// Parent buttons are re-enabled here, after the hide tween completes, so a tap during the
    /// slide-out cannot reach them.
    /// </summary>
    public override void RemoveSelf()
    {
        base.RemoveSelf();
        SetParentBtnEnabled(true);
        parent = null;
    }

    protected virtual void OnConfirm()
    {
        Hide();
    }

    protected virtual void OnCancel()
    {
        Hide();
    }
}
