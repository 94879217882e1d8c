// Stand-in for the ad SDK (namespace Polymer). It shows no real ads and pays nothing itself: a
// show prints an "ad:" line and fires the callbacks that a finished ad would fire.
using System;
using UnityEngine;

namespace Polymer
{
    public class UPSDK
    {
        public static Action<bool, string> UPSDKInitFinishedCallback;
        public static Action<string, string> UPInterstitialDidCloseCallback, UPInterstitialDidShowCallback, UPInterstitialDidClickCallback;
        public static Action<string, string> UPBannerDidShowCallback, UPBannerDidClickCallback, UPBannerDidRemoveCallback;
        public static Action<string, string> UPRewardDidOpenCallback, UPRewardDidClickCallback, UPRewardDidCloseCallback, UPRewardDidGivenCallback, UPRewardDidAbandonCallback;
    }

    public class PolyBaseApi
    {
        /// <summary>Whether a rewarded video is loaded; a test may clear it after init.</summary>
        public static bool rewardVideoReady;
        private static bool interstitialReady;

        public static string initPolyAdSDK(int accessType)
        {
            rewardVideoReady = true;
            interstitialReady = true;
            UPSDK.UPSDKInitFinishedCallback?.Invoke(true, "init finished");
            return "init finished";
        }

        public static void setIntersitialLoadCallback(string placeId, Action<string, string> success, Action<string, string> fail) { }
        public static void setRewardVideoLoadCallback(Action<string, string> success, Action<string, string> fail) { }

        public static void showBannerAdAtBottom(string placeId)
        {
            Console.WriteLine("ad: banner " + placeId);
            UPSDK.UPBannerDidShowCallback?.Invoke(placeId, string.Empty);
        }

        public static bool isInterstitialReady(string placeId) { return interstitialReady; }

        public static void showIntersitialAd(string placeId)
        {
            Console.WriteLine("ad: interstitial " + placeId);
            UPSDK.UPInterstitialDidShowCallback?.Invoke(placeId, string.Empty);
            UPSDK.UPInterstitialDidCloseCallback?.Invoke(placeId, string.Empty);
        }

        public static bool isRewardReady() { return rewardVideoReady; }

        /// <summary>The video plays on the next frame, never inside this call.</summary>
        public static void showRewardAd(string placeId)
        {
            Console.WriteLine("ad: rewarded video " + placeId);
            PlayerLoop.nextFrame.Add(() =>
            {
                UPSDK.UPRewardDidOpenCallback?.Invoke(placeId, string.Empty);
                UPSDK.UPRewardDidGivenCallback?.Invoke(placeId, string.Empty);
                UPSDK.UPRewardDidCloseCallback?.Invoke(placeId, string.Empty);
            });
        }
    }
}
