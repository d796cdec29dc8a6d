// Stand-in for the Together (YoMob) TGSDK ad SDK: ads are available once preloaded, and a shown ad completes and rewards.
using System;

namespace Together
{
    public static class TGSDK
    {
        public static Action<string> SDKInitFinishedCallback;
        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> AdShowSuccessCallback;
        public static Action<string> AdCompleteCallback;
        public static Action<string> AdRewardSuccessCallback;
        public static Action<string> AdRewardFailedCallback;
        public static Action<string> AdCloseCallback;

        static bool preloaded;

        public static void SetDebugModel(bool debug)
        {
        }

        public static void Initialize(string appId, string channelId)
        {
            preloaded = false;
            SDKInitFinishedCallback?.Invoke(appId);
        }

        public static void PreloadAd()
        {
            preloaded = true;
            PreloadAdSuccessCallback?.Invoke("");
        }

        public static bool CouldShowAd(string scene)
        {
            return preloaded;
        }

        public static void ShowAd(string scene)
        {
            // All four callbacks fire at once, in this order, and no ad is shown; the real SDK
            // reports them later as the ad plays.
            AdShowSuccessCallback?.Invoke(scene);
            AdCompleteCallback?.Invoke(scene);
            AdRewardSuccessCallback?.Invoke(scene);
            AdCloseCallback?.Invoke(scene);
        }
    }
}
