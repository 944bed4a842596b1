/*
 * The calls an analytics backend takes: Init with its config first, then level and custom events.
 */
namespace Fancy.Mob.Internal.Analytics
{
    /// <summary>
    /// 统计 SDK 的实现。
    /// </summary>
    public interface IAnalytics
    {
        void Init(AnalyticsConfig config);
        void StartLevel(string level);
        void FinishLevel(string level);
        void FailLevel(string level, string cause);
        void CustomEvent(string eventId, string info);
    }
}
