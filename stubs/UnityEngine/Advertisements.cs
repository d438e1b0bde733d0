// Stand-in for Unity Ads (UnityEngine.Advertisements): there is no ad network here, so no ad is
// ever ready unless a test's own call makes one ready with a result of its choosing.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static ShowResult? ready;

        /// <summary>For tests: the next ad is ready and ends with this result.</summary>
        public static void MakeReady(ShowResult result) => ready = result;

        public static bool IsReady(string placementId) => ready != null;

        public static void Show(string placementId, ShowOptions options)
        {
            var result = ready.Value;
            ready = null;
            options.resultCallback(result);
        }
    }
}
