using UnityEngine;
using Fancy.Mob;
using Fancy.Mob.Internal;
using Fancy.Mob.Internal.Ads;
using Fancy.Mob.Internal.Analytics;
using Fancy.Mob.Internal.UI;

/// <summary>
/// Mob SDK 的入口类
/// </summary>
public sealed class FancyMob
{
    /// <summary>
    /// Version string written into the startup log when the behaviour wakes.
    /// </summary>
    public const string VERSION = "2.15";
    
    /// <summary>
    /// App 启动时只需初始化一次。<br/>
    /// Init ads and analytics.
    /// </summary>
    /// <param name="onInitComplete">初始化完成的回调。Callback after init completed.</param>
    public static void Init(System.Action onInitComplete = null)
    {
        // Loads settings from Resources and initializes analytics first, then ads; the callback is
        // held until the server config reply when that check runs.
        FancyMobBehaviour.Instance.InitAll(onInitComplete);
    }

    /// <summary>
    /// Only init ads.
    /// </summary>
    /// <param name="onInitComplete"></param>
    public static void InitAdsOnly(System.Action onInitComplete = null)
    {
        // Ads only; analytics stays uninitialized, so the analytics calls here must not be made
        // afterwards.
        FancyMobBehaviour.Instance.InitAdsOnly(onInitComplete);
    }

    /// <summary>
    /// Only init analytics.
    /// </summary>
    /// <param name="onInitComplete"></param>
    public static void InitAnalyticsOnly(System.Action onInitComplete = null)
    {
        // Analytics only; the callback runs right away since no network step is involved.
        FancyMobBehaviour.Instance.InitAnalyticsOnly(onInitComplete);
    }

    #region 广告的 APIs

    /// <summary>
    /// 判断广告服务是否可用。该方法也用于检查广告服务是否被开启。<br/>
    /// Check if the ad service is available.
    /// </summary>
    /// <returns>当广告服务可用时返回 true。</returns>
    public static bool IsAdsServiceEnabled()
    {
        // False when the provider is None, and also when the server switch has turned ads off for
        // this app version.
        return FancyAds.IsEnabled();
    }
    
    /// <summary>
    /// 激励视频商品。<br/>
    /// </summary>
    /// <param name="index">激励视频广告位的索引。</param>
    /// <returns>当激励视频广告加载好且没有展示时返回 true。</returns>
    public static bool IsRewardedVdieoAdAvailable(int index = 0)
    {
        // The index must be within the configured rewarded ids, or the array access throws; with
        // no slots at all this returns false.
        return FancyAds.IsRewardedVideoAvailable(index);
    }
    
    /// <summary>
    /// 激励视频广告。播放完激励视频后才会调用的回调。<br/>
    /// </summary>
    /// <param name="index">激励视频广告位的索引。</param>
    /// <param name="onComplete">播放完后的回调。当广告未加载或出错时标记为已播放过的广告完整播放并调用此回调。</param>
    public static void ShowRewardedVideoAd(int index = 0, System.Action<bool> onComplete = null)
    {
        // When the ad cannot be shown, the callback runs at once with true: it counts as watched
        // to the end, so the reward is granted.
        FancyAds.ShowRewardedVideo(index, onComplete);
    }

    /// <summary>
    /// 插屏广告。<br/>
    /// </summary>
    /// <returns>当插屏广告加载好且没有展示时返回 true。</returns>
    public static bool IsInterstitialAdAvailable()
    {
        return FancyAds.IsInterstitialAvailable();
    }

    /// <summary>
    /// 插屏广告。<br/>
    /// </summary>
    /// <param name="onComplete">插屏广告播放结束后调用。</param>
    public static void ShowInterstitialAd(System.Action onComplete = null)
    {
        // The callback still runs immediately when no slot exists or the ad is not loaded.
        FancyAds.ShowInterstitial(onComplete);
    }

    /// <summary>
    /// 全屏视频广告。<br/>
    /// </summary>
    /// <returns>当全屏视频广告加载好且没有展示时返回 true。</returns>
    public static bool IsFullscreenVideoAdAvailable()
    {
        return FancyAds.IsFullscreenVideoAvailable();
    }
    
    /// <summary>
    /// 全屏视频广告。<br/>
    /// </summary>
    /// <param name="onComplete">全屏视频播放结束后调用。</param>
    public static void ShowFullscreenVideoAd(System.Action onComplete = null)
    {
        // The callback still runs immediately when no slot exists or the ad is not loaded.
        FancyAds.ShowFullscreenVideo(onComplete);
    }

    /// <summary>
    /// 横条广告。<br/>
    /// </summary>
    /// <returns>当横条广告可用时返回 true。</returns>
    public static bool IsBannerAdAvailable()
    {
        // True whenever a banner id was configured; this does not report whether an ad is loaded.
        return FancyAds.IsBannerAvailable();
    }
    
    /// <summary>
    /// 横条广告。<br/>
    /// </summary>
    /// <param name="isAtBottom">位于屏幕底部或顶部。</param>
    /// <param name="onAdDisplay">横条广告展示后调用。</param>
    /// <param name="onAdFail">横条广告展示失败调用。</param>
    public static void ShowBannerAd(bool isAtBottom, System.Action onAdDisplay = null, System.Action onAdFail = null)
    {
        // Throws when no banner slot exists, so check IsBannerAdAvailable first.
        FancyAds.ShowBanner(isAtBottom, onAdDisplay, onAdFail);
    }

    /// <summary>
    /// 隐藏横条广告。<br/>
    /// </summary>
    public static void HideBannerAd()
    {
        // Also throws when no banner slot exists.
        FancyAds.HideBanner();
    }
    
    /// <summary>
    /// 开屏广告。<br/>
    /// </summary>
    /// <returns>当开屏广告可用时返回 true。</returns>
    public static bool IsSplashAdAvailable()
    {
        // True only until the splash ad is cleaned up; after that it stays false.
        return FancyAds.IsSplashAvailable();
    }
    
    /// <summary>
    /// 开屏广告。<br/>
    /// </summary>
    /// <param name="onComplete">开屏广告播放结束后调用。</param>
    /// <param name="autoCleanup">在开屏广告播放结束后自动清理广告资源。</param>
    public static void ShowSplashAd(System.Action onComplete = null, bool autoCleanup = true)
    {
        // With autoCleanup the splash is destroyed through CleanupSplash, and later calls just run
        // the callback.
        FancyAds.ShowSplash(onComplete, autoCleanup);
    }

    /// <summary>
    /// 清理开屏广告资源。<br/>
    /// </summary>
    public static void CleanupSplashAd()
    {
        // Safe to call repeatedly; it does nothing once the splash has been cleared.
        FancyAds.CleanupSplash();
    }

    #endregion

    #region 事件分析的 APIs

    /// <summary>
    /// 判断事件分析服务是否可用。该方法也用于检查事件分析服务是否被开启。<br/>
    /// Check if the analytics service is available.
    /// </summary>
    /// <returns>当事件分析服务可用时返回 true。</returns>
    public static bool IsAnalyticsEnabled()
    {
        return FancyAnalytics.IsEnabled();
    }
    
    /// <summary>
    /// 获取 app 启动次数，用于决定某个功能是否启用。<br/>
    /// Get the count of app launch.
    /// </summary>
    /// <returns>返回 app 被玩家启动的次数。</returns>
    public static int GetAppLaunchCount()
    {
        // Counts calls to OnAppStarted, which runs once per analytics init, and is 0 before the
        // first one.
        return FancyAnalytics.GetAppLaunchCount();
    }
    
    /// <summary>
    /// 增加关卡开始的统计。<br/>
    /// Log level started.
    /// </summary>
    /// <param name="level">"chapter-level"</param>
    public static void OnGameStarted(string level)
    {
        // Throws when analytics was never set up or its vendor is None, because there is no
        // implementation to call.
        FancyAnalytics.OnGameStarted(level);
    }

    /// <summary>
    /// 增加关卡完成的统计。<br/>
    /// Log level is succeed.
    /// </summary>
    /// <param name="level">"chapter-level"</param>
    public static void OnGameFinished(string level)
    {
        FancyAnalytics.OnGameFinished(level);
    }

    /// <summary>
    /// 增加关卡失败的统计。<br/>
    /// Log level is failed.
    /// </summary>
    /// <param name="level">"chapter-level"</param>
    /// <param name="failCause">失败原因</param>
    public static void OnGameFailed(string level, string failCause = "")
    {
        FancyAnalytics.OnGameFailed(level, failCause);
    }

    /// <summary>
    /// 增加自定义事件统计。<br/>
    /// Log the custom event.
    /// </summary>
    /// <param name="eventId">自定义事件 id</param>
    /// <param name="info">自定义事件信息</param>
    public static void TrackCustomEvent(string eventId, string info = null)
    {
        // Like the other tracking calls, this needs an analytics implementation to exist.
        FancyAnalytics.TrackCustomEvent(eventId, info);
    }

    #endregion
}
