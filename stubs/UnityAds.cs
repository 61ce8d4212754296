// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready, shows when asked, printing
// one line, takes the focus from the app while it shows and reports that it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId = null)
        {
            return true;
        }

        public static void Show(ShowOptions showOptions)
        {
            Show("video", showOptions);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Application.SendFocus(false);
            Console.WriteLine("Ad shown: " + (placementId == "video" ? "interstitial" : "rewarded video") + " (Unity Ads)");
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
            Application.SendFocus(true);
        }
    }
}
