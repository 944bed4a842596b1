namespace Fancy.Mob.Internal.Analytics
{
    /// <summary>
    /// 统计 SDK 的厂商类型。
    /// </summary>
    public enum AnalyticsVendor
    {
        None,
        DataRangers
    }
}
