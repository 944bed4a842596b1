/*
 * Static events carry the ad SDK's answers to the ad objects, keyed by ad id. The Raise methods
 * are internal, so only this assembly fires them; TTAndroidNativeAds calls them from its listeners
 * once a callback has been moved to the engine's thread. Each ad object subscribes when it is
 * created and unsubscribes in Destroy. The rewarded video closed event also carries whether the
 * reward was earned.
 */
using System;

namespace Fancy.Mob.Internal.Ads
{
    /// <summary>
    /// 广告 SDK 的事件，由 INativeAds 在 Unity 主线程上触发。Every ad object receives every event and filters by
    /// its ad id.
    /// </summary>
    public static class AdsEvents
    {
        public static event Action<string> OnRewardedVideoLoadedEvent;
        /// <summary>
        /// The second string is the SDK's error message. LoadableAd logs it and retries the load
        /// after a delay.
        /// </summary>
        public static event Action<string, string> OnRewardedVideoFailedEvent;
        /// <summary>Ad id, and whether the reward was earned.</summary>
        public static event Action<string, bool> OnRewardedVideoClosedEvent;

        public static event Action<string> OnInterstitialLoadedEvent;
        public static event Action<string, string> OnInterstitialFailedEvent;
        public static event Action<string> OnInterstitialClosedEvent;

        public static event Action<string> OnFullscreenVideoLoadedEvent;
        public static event Action<string, string> OnFullscreenVideoFailedEvent;
        public static event Action<string> OnFullscreenVideoClosedEvent;

        /// <summary>
        /// Splash has no loaded event, since loading and showing happen in one SDK call. Only
        /// failure and close are reported.
        /// </summary>
        public static event Action<string, string> OnSplashFailedEvent;
        public static event Action<string> OnSplashClosedEvent;

        /// <summary>
        /// Banners report being shown, clicked or failed; there is no close event for them.
        /// </summary>
        public static event Action<string> OnBannerShownEvent;
        public static event Action<string> OnBannerClickedEvent;
        public static event Action<string, string> OnBannerFailedEvent;

        /// <summary>
        /// With no subscriber, each Raise method does nothing, because of the null-conditional
        /// Invoke. Handlers run synchronously on the thread that calls Raise.
        /// </summary>
        internal static void RaiseRewardedVideoLoaded(string adId) { OnRewardedVideoLoadedEvent?.Invoke(adId); }
        internal static void RaiseRewardedVideoFailed(string adId, string error) { OnRewardedVideoFailedEvent?.Invoke(adId, error); }
        internal static void RaiseRewardedVideoClosed(string adId, bool rewarded) { OnRewardedVideoClosedEvent?.Invoke(adId, rewarded); }

        internal static void RaiseInterstitialLoaded(string adId) { OnInterstitialLoadedEvent?.Invoke(adId); }
        internal static void RaiseInterstitialFailed(string adId, string error) { OnInterstitialFailedEvent?.Invoke(adId, error); }
        internal static void RaiseInterstitialClosed(string adId) { OnInterstitialClosedEvent?.Invoke(adId); }

        internal static void RaiseFullscreenVideoLoaded(string adId) { OnFullscreenVideoLoadedEvent?.Invoke(adId); }
        internal static void RaiseFullscreenVideoFailed(string adId, string error) { OnFullscreenVideoFailedEvent?.Invoke(adId, error); }
        internal static void RaiseFullscreenVideoClosed(string adId) { OnFullscreenVideoClosedEvent?.Invoke(adId); }

        internal static void RaiseSplashFailed(string adId, string error) { OnSplashFailedEvent?.Invoke(adId, error); }
        internal static void RaiseSplashClosed(string adId) { OnSplashClosedEvent?.Invoke(adId); }

        internal static void RaiseBannerShown(string adId) { OnBannerShownEvent?.Invoke(adId); }
        internal static void RaiseBannerClicked(string adId) { OnBannerClickedEvent?.Invoke(adId); }
        internal static void RaiseBannerFailed(string adId, string error) { OnBannerFailedEvent?.Invoke(adId, error); }
    }
}
