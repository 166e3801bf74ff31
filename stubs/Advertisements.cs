// Stand-in for the Unity Ads service (UnityEngine.Advertisements): an ad service is not rebuilt.
// An ad is ready and a shown ad finishes at once, unless a test says otherwise through Ready and
// Outcome.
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
        public static bool Ready = true;
        public static ShowResult Outcome = ShowResult.Finished;

        public static bool IsReady(string placementId) => Ready;

        public static void Show(string placementId, ShowOptions showOptions) => showOptions.resultCallback?.Invoke(Outcome);
    }
}
