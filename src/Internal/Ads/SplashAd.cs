/*
 * A splash ad that is shown on demand and is not preloaded. Show either skips on the first app
 * launch or asks the SDK to show it. Complete then runs onComplete followed by cleanupAction,
 * exactly once, whether the splash closed, failed or was skipped. Events are filtered by ad id,
 * and Destroy drops both the subscriptions and the callbacks.
 */
using System;
using UnityEngine;

namespace Fancy.Mob.Internal.Ads
{
    public class SplashAd
    {
        /// <summary>
        /// Called once, when the splash closes or fails, or at once when it is not displayed.
        /// </summary>
        public Action onComplete;
        /// <summary>
        /// Called after onComplete.
        /// </summary>
        public Action cleanupAction;

        private INativeAds _nativeAds;
        private string _adId;
        /// <summary>
        /// When true, Show completes at once without calling the SDK while GetAppLaunchCount() is
        /// 1.
        /// </summary>
        private bool _dontDisplayOnFirstLaunch;

        private string _showLog;
        private string _skipLog;
        private string _closeLog;
        private string _failLog;
        private string _destroyLog;

        /// <summary>
        /// Unlike LoadableAd, nothing is loaded here. The SDK is only asked in Show.
        /// </summary>
        public SplashAd(INativeAds nativeAds, string adId, bool dontDisplayOnFirstLaunch)
        {
            Debug.Log("[FancyAds] Creating a splash for ad id " + adId);

            _nativeAds = nativeAds;
            _adId = adId;
            _dontDisplayOnFirstLaunch = dontDisplayOnFirstLaunch;

            CacheLogs();
            RegisterEvents();
        }

        public void Destroy()
        {
            Debug.Log(_destroyLog);

            UnregisterEvents();

            onComplete = null;
            cleanupAction = null;

            _nativeAds = null;
        }

        public void Show()
        {
            // 第一次启动 app 不显示开屏广告
            if (_dontDisplayOnFirstLaunch && FancyAnalytics.GetAppLaunchCount() == 1)
            {
                Debug.Log(_skipLog);
                Complete();
                return;
            }

            Debug.Log(_showLog);

            _nativeAds.ShowSplashAd(_adId);
        }

        private void Complete()
        {
            // Both callbacks are taken and cleared before either runs. A close followed by a
            // failure for the same ad, or a call from inside a callback, then finds null and does
            // nothing.
            Action complete = onComplete;
            Action cleanup = cleanupAction;
            // 只调用一次。
            onComplete = null;
            cleanupAction = null;

            if (complete != null)
            {
                // onComplete always runs before cleanupAction, so cleanup can undo what the
                // completion relied on.
                complete();
            }

            if (cleanup != null)
            {
                cleanup();
            }
        }

        private void CacheLogs()
        {
            _showLog = "[FancyAds] Showing splash for ad id " + _adId;
            _skipLog = "[FancyAds] Splash for ad id " + _adId + " not displayed on the first launch";
            _closeLog = "[FancyAds] Splash for ad id " + _adId + " closed";
            _failLog = "[FancyAds] Splash for ad id " + _adId + " failed";
            _destroyLog = "[FancyAds] Destroying splash for ad id " + _adId;
        }

        private void RegisterEvents()
        {
            AdsEvents.OnSplashClosedEvent += OnSplashClosed;
            AdsEvents.OnSplashFailedEvent += OnSplashFailed;
        }

        private void UnregisterEvents()
        {
            AdsEvents.OnSplashClosedEvent -= OnSplashClosed;
            AdsEvents.OnSplashFailedEvent -= OnSplashFailed;
        }

        #region Ads Events

        private void OnSplashClosed(string adId)
        {
            // A close for another ad id is ignored, and that ad's callbacks stay pending.
            if (adId == _adId)
            {
                Debug.Log(_closeLog);

                Complete();
            }
        }

        private void OnSplashFailed(string adId, string error)
        {
            if (adId == _adId)
            {
                Debug.Log(_failLog);
                Debug.Log(error);

                // A failure completes the splash too, so the caller moves on whether or not
                // anything was displayed.
                Complete();
            }
        }

        #endregion
    }
}
