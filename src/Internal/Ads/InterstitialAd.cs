/*
 * An interstitial ad built on LoadableAd, which handles loading, retries and the loaded state.
 * This class adds the SDK calls and the interstitial event subscriptions. A close for its own ad
 * id triggers the next load, when autoLoad is on, and then runs the one-shot OnCompleted.
 */
using System;

namespace Fancy.Mob.Internal.Ads
{
    public class InterstitialAd : LoadableAd
    {
        /// <summary>
        /// Called once, when the ad closes.
        /// </summary>
        public Action OnCompleted;

        /// <summary>
        /// The base constructor registers events and, while autoLoad is on, starts the first load.
        /// </summary>
        public InterstitialAd(INativeAds nativeAds, string adId) : base(nativeAds, adId, "interstitial")
        {
        }

        protected override void LoadNative()
        {
            _nativeAds.LoadInterstitialAd(_adId);
        }

        protected override void ShowNative()
        {
            _nativeAds.ShowInterstitialAd(_adId);
        }

        protected override void RegisterEvents()
        {
            AdsEvents.OnInterstitialLoadedEvent += OnAdLoaded;
            AdsEvents.OnInterstitialFailedEvent += OnAdFailed;
            AdsEvents.OnInterstitialClosedEvent += OnInterstitialClosed;
        }

        protected override void UnregisterEvents()
        {
            AdsEvents.OnInterstitialLoadedEvent -= OnAdLoaded;
            AdsEvents.OnInterstitialFailedEvent -= OnAdFailed;
            AdsEvents.OnInterstitialClosedEvent -= OnInterstitialClosed;
        }

        private void OnInterstitialClosed(string adId)
        {
            // A close with another ad id returns false here, and OnCompleted is kept for this ad's
            // own close.
            if (OnAdClosed(adId))
            {
                // The callback is copied to a local before the field is cleared. It runs at most
                // once per assignment, even if it sets a new OnCompleted.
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
