/*
 * Decides once per app version whether ads may run, using an answer from a server. A version saved
 * in PlayerPrefs gates the check. ShouldCheckServerConfig compares that version with
 * Application.version, and CheckServerConfig fetches and parses the answer in a coroutine.
 * ApplyServerConfig then either saves the version as checked or turns ads off through
 * FancyAds.activeOnServer.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

namespace Fancy.Mob.Internal.Ads
{
    public static class AdsServerConfig
    {
        private const string PREFS_ADS_CHECKED_VERSION = "FancyMob_AdsCheckedVersion";
        /// <summary>
        /// Default returned by PlayerPrefs when no version is saved; it counts as never checked.
        /// </summary>
        private const string ADS_CHECKED_VERSION_EMPTY = "0";

        private const string SERVER_CONFIG_URL = "http://ads-config.example/api/app/getConfig";
        private const int SERVER_CONFIG_ENABLE_ADS = 1;

        /// <summary>
        /// Example: a saved 1.2 with app version 1.3 returns true, a saved 1.3 returns false, and
        /// no saved value returns true.
        /// </summary>
        public static bool ShouldCheckServerConfig()
        {
            // 只检查一次就行
            string checkedVersion = PlayerPrefs.GetString(PREFS_ADS_CHECKED_VERSION, ADS_CHECKED_VERSION_EMPTY);
            
            // 没有检查过
            if (checkedVersion == ADS_CHECKED_VERSION_EMPTY)
            {
                return true;
            }

            // 检查过并且和当前版本一样的话，则不再检查
            if (checkedVersion == Application.version)
            {
                return false;
            }
            
            return true;
        }

        public static void SaveVersionAsChecked(string version)
        {
            PlayerPrefs.SetString(PREFS_ADS_CHECKED_VERSION, version);
            PlayerPrefs.Save();
        }
        
        /// <summary>
        /// Once the key is removed, ShouldCheckServerConfig returns true again on the next Init.
        /// </summary>
        public static void DeleteCheckedVersion()
        {
            PlayerPrefs.DeleteKey(PREFS_ADS_CHECKED_VERSION);
            PlayerPrefs.Save();
        }
        
        public static IEnumerator CheckServerConfig(Action<ConfigResponse> onResponse)
        {
            // The app identifier is sent as the app query parameter.
            string url = SERVER_CONFIG_URL + "?app=" + Application.identifier;
            using (UnityWebRequest request = UnityWebRequest.Get(url))
            {
                yield return request.SendWebRequest();

                ConfigResponse response = null;
                
                // Request errors and unparsable JSON both leave response null; either way the
                // callback runs exactly once, inside the using block.
                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.LogError(request.error);
                }
                else
                {
                    string json = request.downloadHandler.text;
                    response = JsonUtility.FromJson<ConfigResponse>(json);
                    if (response == null)
                    {
                        Debug.LogError("Failed to parse json.");
                    }
                }
                
                if (onResponse != null)
                {
                    onResponse(response);
                }
            }
        }

        // ids 配置可能会被运营更改，获取最新的配置。
        // 版本更新后， ads_status 和 version 都要更新。
        public static void ApplyServerConfig(ConfigResponse response)
        {
            // Example with app version 1.3: status 1, version 1.3 and ads_enabled 1 saves 1.3, so
            // no later check runs. Status 1, version 1.3 and ads_enabled 0 turns ads off for this
            // run and saves nothing, so the next launch asks again. Status 1 with any other
            // version saves 1.3. Any other status turns ads on and saves nothing.
            if (response.status == SERVER_CONFIG_ENABLE_ADS)
            {
                string version = Application.version;

                // 有更新新版本，需要重新检查
                if (response.version == version)
                {
                    // 游戏新版本上架广告可以发布
                    if (response.ads_enabled == SERVER_CONFIG_ENABLE_ADS)
                    {
                        Debug.Log("[FancyAds] Unlock ads for version " + version);
                        SaveVersionAsChecked(version);
                    }
                    else // 新版本不允许显示广告
                    {
                        Debug.Log("[FancyAds] Disable ads for version " + version);
                        FancyAds.activeOnServer = false;
                    }
                    return;
                }

                // 无新版本，则不需要再检查。
                Debug.Log("[FancyAds] Unlock ads for this version " + version);
                SaveVersionAsChecked(version);
                return;
            }
            
            FancyAds.activeOnServer = true;
        }
    }
}
