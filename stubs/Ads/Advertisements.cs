// Unity Ads stand-in: no ad network is reachable here, so no video is ever ready and every show fails.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished, Skipped, Failed }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) { return false; }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Video ad " + placementId + ": no ad network here, nothing to show.");
            options?.resultCallback?.Invoke(ShowResult.Failed);
        }
    }
}
