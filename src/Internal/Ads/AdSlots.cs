/*
 * Serialized ad config for one platform, read by FancyAds.Init; an empty id turns that ad type
 * off.
 */
using System;
using UnityEngine;

namespace Fancy.Mob.Internal.Ads
{
    /// <summary>
    /// 广告配置类。
    /// </summary>
    [System.Serializable]
    public class AdSlots
    {
        /// <summary>
        /// None skips all ad setup in FancyAds.Init and leaves ads disabled.
        /// </summary>
        [Tooltip("广告提供商类型")]
        public ProviderType Provider;
        [Tooltip("广告 SDK 的 key")]
        public string AdsAppId;

        /// <summary>
        /// Only acts while ShouldCheckServerConfig is true, which lasts until the current app
        /// version has been saved as checked.
        /// </summary>
        [Header("Server Config")]
        [Tooltip("使用服务器上的配置，可临时关闭特定版本 app 的广告")]
        public bool UseConfigOnServer;

        // 广告样式 ID
        [Header("Rewarded Video")]
        [Tooltip("如不需要激励视频广告，请留空")]
        public string[] RewardVideoAdIds;

        [Header("Interstitial")]
        [Tooltip("如不需要插屏广告，请留空")]
        public string InterstitialAdId;
        
        [Header("Fullscreen")]
        [Tooltip("如不需要全屏视频广告，请留空")]
        public string FullscreenVideoAdId;
        
        [Header("Banner")]
        [Tooltip("如不需要横条广告，请留空")]
        public string BannerAdId;
        
        [Header("Splash")]
        [Tooltip("如不需要开屏广告，请留空")]
        public string SplashAdId;
        /// <summary>
        /// Passed unchanged to the SplashAd constructor when SplashAdId is set.
        /// </summary>
        [Tooltip("第一次启动 app 不显示开屏广告")]
        public bool DontDisplaySplashOnFirstLaunch = true;
    }
}
