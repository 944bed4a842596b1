namespace Fancy.Mob.Internal.Ads
{
    /// <summary>
    /// 广告提供商类型。
    /// </summary>
    public enum ProviderType
    {
        None,
        TT
    }
}
