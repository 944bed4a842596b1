/*
 * Static front that owns every ad slot object. Init builds one native ads backend from an AdSlots
 * config and wraps each non-empty ad id in a slot object that shares that backend. The Show
 * methods either pass the caller's callback to a loaded slot and show it, or run the callback at
 * once as if the ad had already played. When the config asks for it, Init also starts a server
 * check on FancyMobBehaviour and holds back the init callback until that check answers.
 */
using System;
using UnityEngine;
using Fancy.Mob.Internal;
using Fancy.Mob.Internal.Ads;

namespace Fancy.Mob
{
    internal static class FancyAds
    {
        /// <summary>
        /// Set true by Init even for provider None, and while the server check is still pending;
        /// InitFancyAds reads it to skip a second Init.
        /// </summary>
        static bool s_inited = false;
        /// <summary>
        /// Init callback held while the server config request runs; OnServerConfigResponse calls it
        /// once and then clears it.
        /// </summary>
        static Action s_onInited;
        
        public static bool autoLoad = true;

        /// <summary>
        /// Stays null when the provider is None, so IsEnabled returns false in that case.
        /// </summary>
        static INativeAds s_nativeAds;
        /// <summary>
        /// Same length and order as RewardVideoAdIds, with a null entry where the id was empty; the
        /// whole array stays null when the first id is empty, even if later ids are set.
        /// </summary>
        static RewardedVideoAd[] s_rewardedVideoAds;
        static InterstitialAd s_interstitialAd;
        static FullscreenVideoAd s_fullscreenVideoAd;
        static BannerAd s_bannerAd;
        static SplashAd s_splashAd;

        public static bool IsInited()
        {
            return s_inited;
        }
        
        /// <summary>
        /// 初始化。
        /// </summary>
        /// <param name="adSlots">广告信息</param>
        /// <param name="onInited">初始化成功后调用</param>
        public static void Init(AdSlots adSlots, Action onInited)
        {
            if (adSlots == null)
            {
                throw new Exception("AdSlots is null!");
            }

            // Provider None marks ads as inited without a backend and runs the callback at once;
            // no slot is created, so every Show call falls through to its callback.
            if (adSlots.Provider == ProviderType.None)
            {
                s_inited = true;
                if (onInited != null)
                {
                    onInited();
                }
                return;
            }
            
            CreateNativeAds(adSlots);
            
            string[] videoAdIds = adSlots.RewardVideoAdIds;
            
            // 检查是否需要初始化激励视频广告
            if (videoAdIds != null && videoAdIds.Length > 0 && !string.IsNullOrEmpty(videoAdIds[0]))
            {
                // Example: ids {A, empty, B} give a three-entry array with index 1 null, so index
                // 1 reports unavailable and showing it grants the reward at once.
                s_rewardedVideoAds = new RewardedVideoAd[videoAdIds.Length];
                for (int i=0; i<videoAdIds.Length; ++i)
                {
                    if (string.IsNullOrEmpty(videoAdIds[i])) continue;

                    s_rewardedVideoAds[i] = new RewardedVideoAd(s_nativeAds, videoAdIds[i]);
                }
            }
            
            // 检查是否需要初始化插屏广告
            string adId = adSlots.InterstitialAdId;
            if (!string.IsNullOrEmpty(adId))
            {
                s_interstitialAd = new InterstitialAd(s_nativeAds, adId);
            }
            
            // 检查是否需要初始化全屏视频广告
            adId = adSlots.FullscreenVideoAdId;
            if (!string.IsNullOrEmpty(adId))
            {
                s_fullscreenVideoAd = new FullscreenVideoAd(s_nativeAds, adId);
            }
            
            // 检查是否需要初始化横条广告
            adId = adSlots.BannerAdId;
            if (!string.IsNullOrEmpty(adId))
            {
                s_bannerAd = new BannerAd(s_nativeAds, adId);
            }
            
            // 检查是否需要初始化开屏广告
            adId = adSlots.SplashAdId;
            if (!string.IsNullOrEmpty(adId))
            {
                s_splashAd = new SplashAd(s_nativeAds, adId, adSlots.DontDisplaySplashOnFirstLaunch);
            }

            // 优先检查服务器端广告配置
            if (adSlots.UseConfigOnServer && AdsServerConfig.ShouldCheckServerConfig())
            {
                // The callback is deferred only in this branch. ShouldCheckServerConfig is true
                // when no version has been saved as checked or the saved one differs from
                // Application.version.
                s_onInited = onInited;
                FancyMobBehaviour.Instance.StartCoroutine(AdsServerConfig.CheckServerConfig(OnServerConfigResponse));
            }
            else if (onInited != null)
            {
                onInited();
            }
            
            // In the server branch this runs before the response arrives, so IsInited can be true
            // while the callback is still pending.
            s_inited = true;
        }

        /// <summary>
        /// ApplyServerConfig clears it when the server disables ads for this app version and sets
        /// it when the server status is not the enabled value.
        /// </summary>
        internal static bool activeOnServer = true;
        
        public static bool IsEnabled()
        {
            return activeOnServer && s_nativeAds != null;
        }

        /// <summary>
        /// CheckServerConfig calls this once; a null response from a network, HTTP or parse failure
        /// skips ApplyServerConfig but still releases the held init callback.
        /// </summary>
        private static void OnServerConfigResponse(ConfigResponse response)
        {
            if (response != null)
            {
                AdsServerConfig.ApplyServerConfig(response);
            }
            
            // serve config 返回完成后才调用回调。
            if (s_onInited != null)
            {
                s_onInited();
                s_onInited = null;
            }
        }

        /// <summary>
        /// 创建 nativeAds 对象。
        /// </summary>
        /// <param name="adSlots"></param>
        private static void CreateNativeAds(AdSlots adSlots)
        {
            // The same backend class is built for every provider other than None.
            s_nativeAds = new TTAndroidNativeAds();

            s_nativeAds.Init(adSlots);
            autoLoad = s_nativeAds.ShouldEnableAutoLoad();
            Debug.Log("[FancyAds] Init ads with provider " + s_nativeAds.GetProviderName() + ", autoload: " + autoLoad);
        }

        #region 广告展示

        /// <summary>
        /// 检查激励视频广告是否可以播放。
        /// </summary>
        /// <param name="index">激励视频的索引</param>
        /// <returns>可以播放时返回 true。</returns>
        public static bool IsRewardedVideoAvailable(int index)
        {
            // When the array exists, index must lie within it; an index outside the array throws
            // IndexOutOfRangeException.
            return s_rewardedVideoAds != null && s_rewardedVideoAds[index] != null && s_rewardedVideoAds[index].IsLoaded();
        }

        /// <summary>
        /// 展示激励视频广告。
        /// </summary>
        /// <param name="index">激励视频的索引</param>
        /// <param name="onComplete">激励回调</param>
        public static void ShowRewardedVideo(int index, Action<bool> onComplete)
        {
            // Only the loaded case returns early; the two failure branches fall through so the
            // reward is still granted below.
            if (s_rewardedVideoAds == null || s_rewardedVideoAds[index] == null)
            {
                Debug.Log("[FancyAds] No registered rewarded video ad slot. Index: " + index);
            }
            else if (!s_rewardedVideoAds[index].IsLoaded())
            {
                Debug.Log("[FancyAds] Rewarded video ad is not loaded yet. Index: " + index);
            }
            else
            {
                Debug.Log("[FancyAds] Displaying a rewarded video ad with index: " + index);
                // The callback is stored on the slot before Show so the slot can report the
                // result; a later Show on the same index replaces it.
                s_rewardedVideoAds[index].OnCompleted = onComplete;
                s_rewardedVideoAds[index].Show();
                return;
            }

            // 因为诸如未缓存、网络没有响应等原因无法播放激励广告时，在请求一个激励广告后放弃播放，
            // 后续再请求其他激励广告必定无法展示，导致无法得到激励。
            // 所以直接将广告显示为它已被播放（即发放奖励），来尽可能保证在不利的情况下仍然发放奖励。
            
            if (onComplete != null)
            {
                // True: the ad counts as watched to the end, so the reward is still granted.
                onComplete(true);
            }
        }

        /// <summary>
        /// 检查插屏广告是否可以播放。
        /// </summary>
        /// <returns>可以播放时返回 true。</returns>
        public static bool IsInterstitialAvailable()
        {
            return s_interstitialAd != null && s_interstitialAd.IsLoaded();
        }

        /// <summary>
        /// 展示插屏广告。
        /// </summary>
        /// <param name="onComplete">插屏被关闭时回调</param>
        public static void ShowInterstitial(Action onComplete)
        {
            if (s_interstitialAd == null)
            {
                Debug.Log("[FancyAds] No registered intersitial ad slot.");
            }
            else if (!s_interstitialAd.IsLoaded())
            {
                Debug.Log("[FancyAds] Intersitial ad is not loaded yet.");
            }
            else
            {
                s_interstitialAd.OnCompleted = onComplete;
                s_interstitialAd.Show();
                return;
            }

            // 因为诸如未缓存、网络没有响应等原因无法播放插屏广告时，认为插屏已被展示
            if (onComplete != null)
            {
                onComplete();
            }
        }
        
        /// <summary>
        /// 检查全屏广告是否可以播放。
        /// </summary>
        /// <returns>可以播放时返回 true。</returns>
        public static bool IsFullscreenVideoAvailable()
        {
            return s_fullscreenVideoAd != null && s_fullscreenVideoAd.IsLoaded();
        }

        /// <summary>
        /// 展示全屏视频广告。
        /// </summary>
        /// <param name="onComplete">全屏被关闭时回调</param>
        public static void ShowFullscreenVideo(Action onComplete)
        {
            if (s_fullscreenVideoAd == null)
            {
                Debug.Log("[FancyAds] No registered fullscreen ad slot.");
            }
            else if (!s_fullscreenVideoAd.IsLoaded())
            {
                Debug.Log("[FancyAds] Fullscreen ad is not loaded yet.");
            }
            else
            {
                s_fullscreenVideoAd.OnCompleted = onComplete;
                s_fullscreenVideoAd.Show();
                return;
            }

            // 因为诸如未缓存、网络没有响应等原因无法播放全屏广告时，认为全屏视频已被展示
            if (onComplete != null)
            {
                onComplete();
            }
        }
        
        /// <summary>
        /// 检查横条广告是否可以播放。
        /// </summary>
        /// <returns>可以播放时返回 true。</returns>
        public static bool IsBannerAvailable()
        {
            // Only checks that a banner id was configured, not that an ad is loaded; ShowBanner
            // reports the outcome through its callbacks instead.
            return s_bannerAd != null;
        }

        /// <summary>
        /// 展示横条广告。
        /// </summary>
        /// <param name="onAdDisplayed">横条广告即将被展示时调用。</param>
        /// <param name="onAdFailed">横条广告没有展示时调用。</param>
        public static void ShowBanner(bool isAtBottom, System.Action onAdDisplayed, System.Action onAdFailed)
        {
            // Requires a banner slot, so callers check IsBannerAvailable first, because s_bannerAd
            // is null otherwise. The shown callback fires at most once per Show, while the failed
            // callback stays set until it is replaced.
            s_bannerAd.OnAdShown = onAdDisplayed;
            s_bannerAd.OnAdFailed = onAdFailed;
            s_bannerAd.Show(isAtBottom ? BannerAdPosition.Bottom : BannerAdPosition.Top);
        }

        /// <summary>
        /// 隐藏横条广告
        /// </summary>
        public static void HideBanner()
        {
            s_bannerAd.Hide();
        }
        
        /// <summary>
        /// 检查开屏广告是否可以播放。
        /// </summary>
        /// <returns>可以播放时返回 true。</returns>
        public static bool IsSplashAvailable()
        {
            // Only checks that a splash id was configured and not yet cleaned up; it does not ask
            // whether the ad is loaded.
            return s_splashAd != null;
        }

        /// <summary>
        /// 展示开屏广告。
        /// </summary>
        /// <param name="onComplete">开屏广告播放结束后回调。</param>
        /// <param name="autoCleanup">自动清理开屏广告资源</param>
        public static void ShowSplash(Action onComplete, bool autoCleanup)
        {
            // Without a splash slot, including after CleanupSplash, the callback runs at once.
            if (s_splashAd == null)
            {
                if (onComplete != null)
                {
                    onComplete();
                }
            }
            else
            {
                s_splashAd.onComplete = onComplete;

                if (autoCleanup)
                {
                    // CleanupSplash destroys the slot and nulls the field, so afterwards
                    // IsSplashAvailable returns false and ShowSplash only runs its callback.
                    s_splashAd.cleanupAction = CleanupSplash;
                }

                s_splashAd.Show();
            }
        }

        /// <summary>
        /// 清理开屏广告资源
        /// </summary>
        public static void CleanupSplash()
        {
            if (s_splashAd != null)
            {
                s_splashAd.Destroy();
                s_splashAd = null;
            }
        }

        #endregion


    }
}
