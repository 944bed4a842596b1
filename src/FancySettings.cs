using UnityEngine;
using Fancy.Mob.Internal.Ads;
using Fancy.Mob.Internal.Analytics;

namespace Fancy.Mob
{
    /// <summary>
    /// Only the Android slots and analytics settings are read at init.
    /// </summary>
    public class FancySettings : ScriptableObject
    {
        [Header("Ads")]
        //------------------ Ads -------------------
        // 当没有网络时阻止玩游戏
        public bool allowNoInternet;
        /// <summary>
        /// Required when allowNoInternet is false; without it no internet check is added.
        /// </summary>
        public GameObject noInternetUIPrefab;

        // 一定要留 10 dp 的空白
        [Space(10)]
        // Android 广告详情
        public AdSlots AndroidAdSlots;
        // iOS 广告详情
        public AdSlots iOSAdSlots;
        

        [Header("Analytics")]
        //------------------ Analytics -------------------
        // Android 详情
        public AnalyticsConfig AndroidAnalytics;
        // iOS 详情
        public AnalyticsConfig iOSAnalytics;
    }
}
