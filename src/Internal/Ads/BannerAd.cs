/*
 * Wraps one banner ad id on a shared native ads backend. The constructor subscribes to the static
 * AdsEvents banner events, and each handler ignores events for other ad ids, so several banners
 * can listen at once. Show and Hide go straight to the backend, and the results come back through
 * those events into the public callbacks.
 */
using System;
using UnityEngine;

namespace Fancy.Mob.Internal.Ads
{
    public class BannerAd
    {
        public Action OnAdClicked;
        public Action OnAdFailed;
        public Action OnAdShown;

        private INativeAds _nativeAds;
        private string _adId;

        /// <summary>
        /// Log texts are built once in the constructor from the ad id, instead of on every event.
        /// </summary>
        private string _showLog;
        private string _isShownLog;
        private string _hideLog;
        private string _clickLog;
        private string _failLog;

        public BannerAd(INativeAds nativeAds, string adId)
        {
            Debug.Log("[FancyAds] Creating a banner for ad id " + adId);

            _nativeAds = nativeAds;
            _adId = adId;

            CacheLogs();
            RegisterEvents();
        }

        /// <summary>
        /// Unsubscribing stops the static events from calling this object and holding it alive.
        /// After Destroy, Show and Hide throw because the backend reference is null.
        /// </summary>
        public void Destroy()
        {
            Debug.Log("[FancyAds] Destroying banner for ad id " + _adId);

            UnregisterEvents();

            OnAdClicked = null;
            OnAdFailed = null;
            OnAdShown = null;

            _nativeAds = null;
        }

        public void Show(BannerAdPosition position)
        {
            Debug.Log(_showLog);
            
            _nativeAds.DisplayBannerAd(_adId, position);
        }

        public void Hide()
        {
            Debug.Log(_hideLog);

            // RemoveBannerAd takes no id, so hiding is not limited to this ad id.
            _nativeAds.RemoveBannerAd();
        }

        private void CacheLogs()
        {
            _showLog = "[FancyAds] Showing banner for ad id " + _adId;
            _isShownLog = "[FancyAds] Banner ad for ad id " + _adId + " displayed";
            _hideLog = "[FancyAds] Hiding banner for ad id " + _adId;
            _clickLog = "[FancyAds] Banner ad for ad id " + _adId + " did get clicked";
            _failLog = "[FancyAds] Banner ad for ad id " + _adId + " failed to load";
        }

        private void RegisterEvents()
        {
            AdsEvents.OnBannerShownEvent += OnBannerShown;
            AdsEvents.OnBannerClickedEvent += OnBannerClicked;
            AdsEvents.OnBannerFailedEvent += OnBannerFailed;
        }

        private void UnregisterEvents()
        {
            AdsEvents.OnBannerShownEvent -= OnBannerShown;
            AdsEvents.OnBannerClickedEvent -= OnBannerClicked;
            AdsEvents.OnBannerFailedEvent -= OnBannerFailed;
        }

        #region Ads Events

        /// <summary>
        /// OnAdShown is cleared after the first match, so each ShowBanner call gets at most one
        /// shown callback. OnAdFailed and OnAdClicked are never cleared and fire on every matching
        /// event.
        /// </summary>
        private void OnBannerShown(string adId)
        {
            if (adId == _adId)
            {
                Debug.Log(_isShownLog);

                if (OnAdShown != null)
                {
                    OnAdShown();
                }

                // 只调用一次。
                OnAdShown = null;
            }
        }

        private void OnBannerClicked(string adId)
        {
            if (adId == _adId)
            {
                Debug.Log(_clickLog);

                if (OnAdClicked != null)
                {
                    OnAdClicked();
                }
            }
        }

        private void OnBannerFailed(string adId, string error)
        {
            if (adId == _adId)
            {
                Debug.Log(_failLog);
                Debug.Log(error);

                if (OnAdFailed != null)
                {
                    OnAdFailed();
                }
            }
        }

        #endregion
    }
}
