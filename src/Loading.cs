/*
 * Shows a loading popup whose slider follows the progress of the asynchronous level load started
 * in Load.
 */
using UnityEngine;
using IceEngine.Utils;
using IceEngine.Core;

public class Loading : BasePopupUI
{
    private UISlider loadingSlider;
    private const string MAX_PROGRESS = "100";

    private void Awake()
    {
        // Kept off until Load has found the slider, since Update reads it.
        enabled = false;
    }
    public void Load(string level)
    {
        Show();

        IceEngineCore.InitBehaviour(this);
        loadingSlider = transform.Find("LoadingSlider").GetComponent<UISlider>();

        enabled = true;

        AsyncUtil.AsyncLoadLevel(level);
    }

    void Update()
    {
        loadingSlider.value  = AsyncUtil.async .progress;
    }
}
