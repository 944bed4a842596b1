using System;
using UnityEngine;

namespace Fancy.Mob.Internal.Ads
{
    /// <summary>
    /// What the rewarded video, interstitial and fullscreen video ads share: the load at creation and after each
    /// close while FancyAds.autoLoad is on, the retry after a failed load, and the loaded state.
    /// </summary>
    public abstract class LoadableAd
    {
        /// <summary>
        /// Seconds of game time before a failed load is tried again.
        /// </summary>
        private const float RETRY_LOAD_DELAY = 10f;

        protected INativeAds _nativeAds;
        protected string _adId;
        private bool _isLoaded;

        private string _loadLog;
        private string _isLoadedLog;
        private string _showLog;
        private string _closeLog;
        private string _failLog;
        private string _destroyLog;

        protected LoadableAd(INativeAds nativeAds, string adId, string kind)
        {
            Debug.Log("[FancyAds] Creating " + kind + " for ad id " + adId);

            _nativeAds = nativeAds;
            _adId = adId;

            CacheLogs(kind);
            RegisterEvents();

            if (FancyAds.autoLoad)
            {
                Load();
            }
        }

        public void Destroy()
        {
            Debug.Log(_destroyLog);

            UnregisterEvents();

            _nativeAds = null;
        }

        /// <summary>
        /// True from the loaded event until the ad is shown.
        /// </summary>
        public bool IsLoaded()
        {
            return _isLoaded;
        }

        public void Show()
        {
            Debug.Log(_showLog);

            _isLoaded = false;
            ShowNative();
        }

        protected abstract void LoadNative();
        protected abstract void ShowNative();
        protected abstract void RegisterEvents();
        protected abstract void UnregisterEvents();

        private void Load()
        {
            Debug.Log(_loadLog);

            LoadNative();
        }

        private void CacheLogs(string kind)
        {
            _loadLog = "[FancyAds] Loading " + kind + " for ad id " + _adId;
            _isLoadedLog = "[FancyAds] Loaded " + kind + " for ad id " + _adId;
            _showLog = "[FancyAds] Showing " + kind + " for ad id " + _adId;
            _closeLog = "[FancyAds] Closed " + kind + " for ad id " + _adId;
            _failLog = "[FancyAds] Failed to load or show " + kind + " for ad id " + _adId;
            _destroyLog = "[FancyAds] Destroying " + kind + " for ad id " + _adId;
        }

        #region Ads Events

        protected void OnAdLoaded(string adId)
        {
            if (adId == _adId)
            {
                Debug.Log(_isLoadedLog);

                _isLoaded = true;
            }
        }

        protected void OnAdFailed(string adId, string error)
        {
            if (adId == _adId)
            {
                Debug.Log(_failLog);
                Debug.Log(error);

                // 稍后重新加载。
                FancyMobBehaviour.InvokeAfter(Load, new WaitForSeconds(RETRY_LOAD_DELAY));
            }
        }

        /// <summary>
        /// True when the close is this ad's; the next ad is then loaded while autoLoad is on.
        /// </summary>
        protected bool OnAdClosed(string adId)
        {
            if (adId != _adId)
            {
                return false;
            }

            Debug.Log(_closeLog);

            if (FancyAds.autoLoad)
            {
                Load();
            }
            return true;
        }

        #endregion
    }
}
