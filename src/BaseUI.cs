using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A screen that leaves its parent when removed and goes back under it when shown.
/// </summary>
public class BaseUI : MonoBehaviour
{
    private Transform m_parent;
    /// <summary>
    /// Where each tweened transform was first seen; it flies back to that place.
    /// </summary>
    private readonly Dictionary<Transform, Vector3> homePositions = new Dictionary<Transform, Vector3>();

    protected virtual bool selfEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    protected bool parentEnabled
    {
        get { return transform.parent.gameObject.activeSelf; }
        set { transform.parent.gameObject.SetActive(value); }
    }

    public virtual void RemoveSelf()
    {
        if (transform.parent != null)
            m_parent = transform.parent;
        gameObject.SetActive(false);
        transform.parent = null;
    }

    public virtual void Show()
    {
        if (m_parent != null)
            transform.parent = m_parent;
        gameObject.SetActive(true);
        selfEnabled = true;
    }

    public virtual void Hide()
    {
        selfEnabled = false;
        RemoveSelf();
    }

    /// <summary>
    /// Flies trans in from the given side to its first-seen place, or, with isHide, out to that side and off.
    /// </summary>
    protected void ShowBtnsTween(TweenDirection direction, Transform trans, float time = 0.3f, bool isHide = false)
    {
        Vector3 home;
        if (!homePositions.TryGetValue(trans, out home))
        {
            home = trans.localPosition;
            homePositions[trans] = home;
        }
        Vector3 away = home;
        switch (direction)
        {
            case TweenDirection.VerticalUp: away.y += 1000f; break;
            case TweenDirection.VerticalDown: away.y -= 1000f; break;
            case TweenDirection.HorizontalLeft: away.x -= 1000f; break;
            case TweenDirection.HorizontalRight: away.x += 1000f; break;
        }
        Go.killAllTweensWithTarget(trans);
        if (isHide)
        {
            Go.to(trans, time, new GoTweenConfig().localPosition(away).onComplete(c => trans.gameObject.SetActive(false)));
        }
        else
        {
            trans.localPosition = away;
            trans.gameObject.SetActive(true);
            Go.to(trans, time, new GoTweenConfig().localPosition(home));
        }
    }
}
