/*
 * A rewarded video ad built on LoadableAd, which handles loading, retries and the loaded state.
 * This class adds the SDK calls and the rewarded video event subscriptions. Its close event
 * carries whether the reward was earned, and that flag is passed on to the one-shot OnCompleted.
 */
using System;

namespace Fancy.Mob.Internal.Ads
{
    public class RewardedVideoAd : LoadableAd
    {
        /// <summary>
        /// Called once, when the ad closes, with whether the reward was earned.
        /// </summary>
        public Action<bool> OnCompleted;

        /// <summary>
        /// The base constructor registers events and, while autoLoad is on, starts the first load.
        /// </summary>
        public RewardedVideoAd(INativeAds nativeAds, string adId) : base(nativeAds, adId, "rewarded video")
        {
        }

        protected override void LoadNative()
        {
            _nativeAds.LoadRewardedVideoAd(_adId);
        }

        protected override void ShowNative()
        {
            _nativeAds.ShowRewardedVideoAd(_adId);
        }

        protected override void RegisterEvents()
        {
            AdsEvents.OnRewardedVideoLoadedEvent += OnAdLoaded;
            AdsEvents.OnRewardedVideoFailedEvent += OnAdFailed;
            AdsEvents.OnRewardedVideoClosedEvent += OnRewardedVideoClosed;
        }

        protected override void UnregisterEvents()
        {
            AdsEvents.OnRewardedVideoLoadedEvent -= OnAdLoaded;
            AdsEvents.OnRewardedVideoFailedEvent -= OnAdFailed;
            AdsEvents.OnRewardedVideoClosedEvent -= OnRewardedVideoClosed;
        }

        private void OnRewardedVideoClosed(string adId, bool rewarded)
        {
            // A close with another ad id is ignored. For this ad's own close, the next load has
            // already been asked for, when autoLoad is on, before OnCompleted runs.
            if (OnAdClosed(adId))
            {
                Action<bool> onCompleted = OnCompleted;
                // 只调用一次。
                OnCompleted = null;

                if (onCompleted != null)
                {
                    // The flag comes straight from the close event. In the TT bridge, this is the
                    // SDK's watched-to-the-end value.
                    onCompleted(rewarded);
                }
            }
        }
    }
}
