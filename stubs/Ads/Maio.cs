// maio stand-in: no ad network is reachable here, so the SDK never starts and never has an ad.
using System;
using UnityEngine;

#pragma warning disable 67 // the events are never raised: nothing initializes or plays

public static class Maio
{
    public enum FailReason { Unknown, NetworkConnection }

    public static event Action OnInitialized;
    public static event Action<string, bool> OnChangedCanShow;
    public static event Action<string> OnStartAd;
    public static event Action<string, int, bool, string> OnFinishedAd;
    public static event Action<string> OnClickedAd;
    public static event Action<string> OnClosedAd;
    public static event Action<string, FailReason> OnFailed;

    public static void Start(string mediaId) {}
    public static bool CanShow() { return false; }
    public static void Show() { Debug.Log("maio ad: no ad network here, nothing to show."); }
}
