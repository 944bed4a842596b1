namespace Fancy.Mob.Internal.Ads
{
    /// <summary>
    /// 服务器端广告配置，由 AdsServerConfig 读取。
    /// </summary>
    [System.Serializable]
    public class ConfigResponse
    {
        public int status;
        public string version;
        public int ads_enabled;
    }
}
