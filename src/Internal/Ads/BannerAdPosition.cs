/*
 * The screen edge for a banner: TTAndroidNativeAds sends Bottom as true and Top as false.
 */
namespace Fancy.Mob.Internal.Ads
{
    public enum BannerAdPosition
    {
        Top,
        Bottom
    }
}
