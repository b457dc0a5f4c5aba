// Stand-in for the NGUI plug-in (not NGUI itself): the widgets the game's screens read and write, the
// slider's change callbacks, and the click wiring (UICamera.lastHit, UIButtonMessage) a scene uses.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

/// <summary>A method to call by name on a target, as NGUI's inspector wires it.</summary>
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
            d.target.gameObject.SendMessage(d.methodName);
    }
}

/// <summary>Value from 0 to 1; a change calls onChange.</summary>
public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private float _value;

    public float value
    {
        get { return _value; }
        set
        {
            float v = value < 0 ? 0 : (value > 1 ? 1 : value);
            if (v == _value) return;
            _value = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UICamera : MonoBehaviour
{
    /// <summary>What the last touch or click hit.</summary>
    public static RaycastHit lastHit;
}

/// <summary>On click, sends functionName to target with the clicked object.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        target.SendMessage(functionName, gameObject);
    }
}
