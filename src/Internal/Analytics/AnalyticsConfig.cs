using UnityEngine;

namespace Fancy.Mob.Internal.Analytics
{
    [System.Serializable]
    public class AnalyticsConfig
    {
        //------------------ Common -------------------
        /// <summary>
        /// SDK 对应的厂商
        /// </summary>
        [Tooltip("SDK 的厂商类型")]
        public AnalyticsVendor vender;
        /// <summary>
        /// SDK 对应的 app id
        /// </summary>
        [Tooltip("统计 SDK 的 app id")]
        public string appId;

        /// <summary>
        /// SDK 对应的 channel
        /// </summary>
        [Tooltip("统计 SDK 的渠道参数")]
        public string channel;

        ///<summary>
        /// SDK 对应的 app name。比如 DataRange（必须！！！）
        /// </summary>
        [Tooltip("统计 SDK 的 app name（用 DataRangers 时必填，其他不必填）")]
        public string appName;
    }
}
