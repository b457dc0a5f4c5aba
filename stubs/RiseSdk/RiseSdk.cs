// Stand-in for the RiseSdk ad SDK (not the SDK): no ads are shown; each call prints what it was asked.
// A rewarded video grants nothing by itself: only RiseSdkListener.OnRewardAdSuccess, the call the ad network
// makes when a video was watched to the end, raises the reward (the host's `reward` command or a test).
using System;
using UnityEngine;

public class RiseSdk
{
    private static readonly RiseSdk instance = new RiseSdk();
    public static RiseSdk Instance { get { return instance; } }

    private static void Print(string what) { Debug.Log("[RiseSdk] " + what); }

    public void ShowBanner(string tag) { Print("ShowBanner " + tag); }
    public void CloseBanner() { Print("CloseBanner"); }
    public void ShowAd(string tag) { Print("ShowAd " + tag); }
    public void ShowMore() { Print("ShowMore"); }
    public void OnExit() { Print("OnExit: exit dialog"); }
    public void ShowRewardAd() { Print("ShowRewardAd"); }
    public void Toast(string message, bool isLong) { Print("Toast " + message); }
}

public static class RiseSdkListener
{
    public static event Action<int> GetRewardAdSuccessEvent;

    /// <summary>The ad network's call when a rewarded video was watched to the end.</summary>
    public static void OnRewardAdSuccess(int gold) { GetRewardAdSuccessEvent?.Invoke(gold); }

    /// <summary>A fresh start of the player has no listeners.</summary>
    public static void Reset() { GetRewardAdSuccessEvent = null; }
}

/// <summary>The SDK's settings.</summary>
public static class RiseSdkConf
{
    public static bool voteOn = true;
    public static string voteUrl = "market://details";
}
