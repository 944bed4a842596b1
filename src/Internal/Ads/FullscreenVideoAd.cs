/*
 * A fullscreen video ad built on LoadableAd, which handles loading, retries and the loaded state.
 * This class supplies the SDK load and show calls and subscribes to the three fullscreen video
 * events. When its own close event arrives, it hands over to the one-shot OnCompleted callback.
 */
using System;

namespace Fancy.Mob.Internal.Ads
{
    public class FullscreenVideoAd : LoadableAd
    {
        /// <summary>
        /// Called once, when the ad closes.
        /// </summary>
        public Action OnCompleted;

        /// <summary>
        /// The base constructor registers events and, while autoLoad is on, starts the first load.
        /// </summary>
        public FullscreenVideoAd(INativeAds nativeAds, string adId) : base(nativeAds, adId, "fullscreen video")
        {
        }

        protected override void LoadNative()
        {
            _nativeAds.LoadFullscreenVideoAd(_adId);
        }

        protected override void ShowNative()
        {
            _nativeAds.ShowFullscreenVideoAd(_adId);
        }

        protected override void RegisterEvents()
        {
            AdsEvents.OnFullscreenVideoLoadedEvent += OnAdLoaded;
            AdsEvents.OnFullscreenVideoFailedEvent += OnAdFailed;
            AdsEvents.OnFullscreenVideoClosedEvent += OnFullscreenVideoClosed;
        }

        protected override void UnregisterEvents()
        {
            AdsEvents.OnFullscreenVideoLoadedEvent -= OnAdLoaded;
            AdsEvents.OnFullscreenVideoFailedEvent -= OnAdFailed;
            AdsEvents.OnFullscreenVideoClosedEvent -= OnFullscreenVideoClosed;
        }

        private void OnFullscreenVideoClosed(string adId)
        {
            // OnAdClosed returns false for another ad id, so a close for another slot leaves
            // OnCompleted untouched.
            if (OnAdClosed(adId))
            {
                // The callback is copied and cleared before it is invoked. A second close event,
                // or a new OnCompleted set from inside the callback, then does not fire the old
                // one again.
                Action onCompleted = OnCompleted;
                // 只调用一次。
                OnCompleted = null;

                if (onCompleted != null)
                {
                    onCompleted();
                }
            }
        }
    }
}
