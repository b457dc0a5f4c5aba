/*
 * Keeps a sound on/off toggle in step with LocalDB.soundOff. Each frame Update pushes the stored
 * value through the setter, which saves it, shows btns[0] when sound is on and btns[1] when it is
 * off, and sends a soundOff notification.
 */
using UnityEngine;
using System.Collections.Generic;

using IceEngine.Patterns;

/// <summary>
/// 音乐控制类
/// </summary>
public class SoundButton : MonoBehaviour
{
    void Awake()
    {
        enabled = true;
    }

    void Update()
    {
        soundOff = LocalDB.soundOff;
    }

    public List<GameObject> btns = new List<GameObject>(3);
    /// <summary>
    /// 单击时的事件响应方法
    /// </summary>
    void OnClick()
    {
        string name = (UICamera.lastHit.collider.gameObject).name;
        switch (name)     //根据toggle对象的名字选择不同的声音
        {
            case "SoundOn":    //声音开
                // Clicking the SoundOn button turns sound off, and clicking SoundOff turns it on.
                soundOff = true;
                break;
            case "SoundOff":   //声音关
                soundOff = false;
                break;
        }
    }

    #region 属性 soundOff，声音的开关
    public bool soundOff
    {
        set
        {
            LocalDB.soundOff = value;
            btns[0].SetActiveRecursively(!value);
            btns[1].SetActiveRecursively(value);
            Facade.Instance.SendNotification("soundOff", value);
        }

    }
    #endregion



}
