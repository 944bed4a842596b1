/*
 * Bridges the TT Android ad SDK to AdsEvents. Each ad kind has one Listener whose fields point at
 * that kind's Raise methods. Every SDK callback is queued to the engine's thread through
 * UnityThreadDispatcher, so the ad objects only see events on that thread. Init must run before
 * any other call, because it creates the dispatcher and starts the SDK.
 */
using System;
using TTAds;

namespace Fancy.Mob.Internal.Ads
{
    /// <summary>
    /// TT 广告 Android SDK 的桥接。The SDK calls back on a thread of its own: each callback is handed to the
    /// engine's thread, where the matching AdsEvents event is raised.
    /// </summary>
    public class TTAndroidNativeAds : INativeAds
    {
        /// <summary>
        /// Rewarded video is the only kind whose closed event keeps the SDK's watched-to-the-end
        /// flag.
        /// </summary>
        private Listener _rewardedVideoListener = new Listener
        {
            loaded = AdsEvents.RaiseRewardedVideoLoaded,
            failed = AdsEvents.RaiseRewardedVideoFailed,
            closed = AdsEvents.RaiseRewardedVideoClosed
        };

        /// <summary>
        /// The interstitial close drops the watched-to-the-end flag, because its event takes only
        /// the ad id.
        /// </summary>
        private Listener _interstitialListener = new Listener
        {
            loaded = AdsEvents.RaiseInterstitialLoaded,
            failed = AdsEvents.RaiseInterstitialFailed,
            closed = (adId, watchedToEnd) => AdsEvents.RaiseInterstitialClosed(adId)
        };

        private Listener _fullscreenVideoListener = new Listener
        {
            loaded = AdsEvents.RaiseFullscreenVideoLoaded,
            failed = AdsEvents.RaiseFullscreenVideoFailed,
            closed = (adId, watchedToEnd) => AdsEvents.RaiseFullscreenVideoClosed(adId)
        };

        /// <summary>
        /// There is no loaded handler here. A splash load reported by the SDK reaches Dispatch with
        /// null and raises nothing.
        /// </summary>
        private Listener _splashListener = new Listener
        {
            failed = AdsEvents.RaiseSplashFailed,
            closed = (adId, watchedToEnd) => AdsEvents.RaiseSplashClosed(adId)
        };

        /// <summary>
        /// Banners set no closed or loaded handler. Those SDK callbacks are dropped without raising
        /// anything.
        /// </summary>
        private Listener _bannerListener = new Listener
        {
            shown = AdsEvents.RaiseBannerShown,
            clicked = AdsEvents.RaiseBannerClicked,
            failed = AdsEvents.RaiseBannerFailed
        };

        public void Init(AdSlots adSlots)
        {
            // 必须在 Unity 主线程上创建调度器。
            UnityThreadDispatcher.Init();
            // The app id comes from the ad slots. The individual slot ids are passed later, on
            // each load or show call.
            TTAdSdk.Start(adSlots.AdsAppId);
        }

        public bool ShouldEnableAutoLoad()
        {
            // The ad objects start loading at creation and reload after each close, and this
            // provider turns that on.
            return true;
        }

        public string GetProviderName()
        {
            return "TT (Android)";
        }

        public void LoadRewardedVideoAd(string adId)
        {
            TTAdSdk.LoadAd(adId, _rewardedVideoListener);
        }

        public void ShowRewardedVideoAd(string adId)
        {
            TTAdSdk.ShowAd(adId, _rewardedVideoListener);
        }

        public void LoadInterstitialAd(string adId)
        {
            TTAdSdk.LoadAd(adId, _interstitialListener);
        }

        public void ShowInterstitialAd(string adId)
        {
            TTAdSdk.ShowAd(adId, _interstitialListener);
        }

        public void LoadFullscreenVideoAd(string adId)
        {
            TTAdSdk.LoadAd(adId, _fullscreenVideoListener);
        }

        public void ShowFullscreenVideoAd(string adId)
        {
            TTAdSdk.ShowAd(adId, _fullscreenVideoListener);
        }

        public void ShowSplashAd(string adId)
        {
            TTAdSdk.ShowSplashAd(adId, _splashListener);
        }

        public void DisplayBannerAd(string adId, BannerAdPosition position)
        {
            // Position is turned into the SDK's at-bottom flag: Bottom gives true and Top gives
            // false.
            TTAdSdk.ShowBannerAd(adId, position == BannerAdPosition.Bottom, _bannerListener);
        }

        public void RemoveBannerAd()
        {
            TTAdSdk.HideBannerAd();
        }

        /// <summary>
        /// Hands each of the SDK's callbacks for one ad kind to the engine's thread and raises its event there.
        /// </summary>
        private class Listener : IAdListener
        {
            public Action<string> loaded;
            public Action<string, string> failed;
            public Action<string> shown;
            public Action<string> clicked;
            public Action<string, bool> closed;

            public void OnLoaded(string slotId)
            {
                // Calling Dispatch on the SDK's thread only queues the work; the Raise method runs
                // on a later engine frame.
                Dispatch(loaded, slotId);
            }

            public void OnError(string slotId, string message)
            {
                // The lambda reads the failed field when it runs on the engine's thread. A null
                // handler is skipped.
                UnityThreadDispatcher.DispatchInUnityThread(() => failed?.Invoke(slotId, message));
            }

            public void OnShown(string slotId)
            {
                Dispatch(shown, slotId);
            }

            public void OnClicked(string slotId)
            {
                Dispatch(clicked, slotId);
            }

            public void OnClosed(string slotId, bool watchedToEnd)
            {
                // Both the slot id and the flag are captured, so the engine-thread raise gets the
                // values from this callback.
                UnityThreadDispatcher.DispatchInUnityThread(() => closed?.Invoke(slotId, watchedToEnd));
            }

            private static void Dispatch(Action<string> raise, string slotId)
            {
                UnityThreadDispatcher.DispatchInUnityThread(() => raise?.Invoke(slotId));
            }
        }
    }
}
