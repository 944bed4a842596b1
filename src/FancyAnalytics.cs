/*
 * Static front for event analytics. Init creates one DataRangersAnalytics backend from an
 * AnalyticsConfig, and the level and custom event methods forward to it. Separately, it keeps an
 * app launch counter in PlayerPrefs that OnAppStarted increases and GetAppLaunchCount reads.
 */
using UnityEngine;
using Fancy.Mob.Internal.Analytics;

namespace Fancy.Mob
{
    internal static class FancyAnalytics
    {
        /// <summary>
        /// PlayerPrefs key for the launch counter, always read with default 0.
        /// </summary>
        private const string PREFS_LAUNCH_COUNT = "FancyMob_AppLaunchCount";
        
        static bool s_inited = false;

        /// <summary>
        /// 分析实现
        /// </summary>
        static IAnalytics s_implementation;

        public static bool IsInited()
        {
            return s_inited;
        }
        
        /// <summary>
        /// 初始化。
        /// </summary>
        /// <param name="config">配置信息</param>
        public static void Init(AnalyticsConfig config)
        {
            if (config == null)
            {
                throw new System.Exception("AnyalyticsConfig is null!");
            }

            // Vendor None leaves both the backend and s_inited unset, so IsEnabled and IsInited
            // stay false and a later Init runs again.
            if (config.vender == AnalyticsVendor.None)
            {
                return;
            }

            CreateImplementation();
            s_implementation.Init(config);
            
            s_inited = true;
        }

        /// <summary>
        /// 判断事件分析服务是否开启？
        /// </summary>
        /// <returns>当事件分析服务开启时返回 true。</returns>
        public static bool IsEnabled()
        {
            return s_implementation != null;
        }
        
        /// <summary>
        /// 关卡开始。
        /// </summary>
        /// <param name="level"></param>
        public static void OnGameStarted(string level)
        {
            // The event methods call the backend directly, so IsEnabled must be true; with no
            // backend they throw NullReferenceException.
            s_implementation.StartLevel(level);
        }

        /// <summary>
        /// 关卡成功结束。
        /// </summary>
        /// <param name="level"></param>
        public static void OnGameFinished(string level)
        {
            s_implementation.FinishLevel(level);
        }

        /// <summary>
        /// 关卡失败结束。
        /// </summary>
        /// <param name="level"></param>
        public static void OnGameFailed(string level, string failCause)
        {
            s_implementation.FailLevel(level, failCause);
        }

        /// <summary>
        /// 自定义事件统计。
        /// </summary>
        public static void TrackCustomEvent(string eventId, string info)
        {
            s_implementation.CustomEvent(eventId, info);
        }

        internal static void OnAppStarted()
        {
            // Read, add one, then write: the first launch stores 1 and the next stores 2. Save
            // writes the value to disk now instead of at quit.
            int launchCount = PlayerPrefs.GetInt(PREFS_LAUNCH_COUNT, 0);
            
            launchCount++;
            
            PlayerPrefs.SetInt(PREFS_LAUNCH_COUNT, launchCount);
            PlayerPrefs.Save();
        }

        internal static int GetAppLaunchCount()
        {
            // Returns 0 before OnAppStarted has ever run on this device.
            return PlayerPrefs.GetInt(PREFS_LAUNCH_COUNT, 0);
        }

        /// <summary>
        /// 创建用于实现的对象。
        /// </summary>
        static void CreateImplementation()
        {
            s_implementation = new DataRangersAnalytics();
        }
    }
}
