namespace Fancy.Mob.Internal.Ads
{
    /// <summary>
    /// 广告提供商 SDK 的桥接。The SDK's answers come back through AdsEvents, on the engine's thread.
    /// </summary>
    public interface INativeAds
    {
        void Init(AdSlots adSlots);
        bool ShouldEnableAutoLoad();
        string GetProviderName();

        void LoadRewardedVideoAd(string adId);
        void ShowRewardedVideoAd(string adId);
        void LoadInterstitialAd(string adId);
        void ShowInterstitialAd(string adId);
        void LoadFullscreenVideoAd(string adId);
        void ShowFullscreenVideoAd(string adId);
        void ShowSplashAd(string adId);
        void DisplayBannerAd(string adId, BannerAdPosition position);
        void RemoveBannerAd();
    }
}
