/*
 * Creates the persistent FancyMob GameObject on first use and drives SDK setup from the
 * FancySettings asset found under Resources. InitAll runs analytics before ads, and each step
 * skips itself once its service reports inited. The same object hosts coroutines for the ads
 * server check and for delayed calls. It also gets a FancyInternetCheck component when offline
 * play is not allowed.
 */
using System;
using UnityEngine;
using System.Collections;
using Fancy.Mob.Internal.Ads;
using Fancy.Mob.Internal.Analytics;
using Fancy.Mob.Internal.UI;

namespace Fancy.Mob.Internal
{
    public class FancyMobBehaviour : MonoBehaviour
    {
        private static FancyMobBehaviour s_instance = null;

        internal static FancyMobBehaviour Instance
        {
            get
            {
                // The new GameObject sits at the scene root and is kept across scene loads, which
                // passes the root check in Awake.
                if (s_instance == null)
                {
                    GameObject go = new GameObject("FancyMob");
                    s_instance = go.AddComponent<FancyMobBehaviour>();
                    DontDestroyOnLoad(go);
                }

                return s_instance;
            }
        }
        
        internal static void InvokeAfter(Action action, WaitForSeconds wait)
        {
            // Uses s_instance directly, so Instance must have been read before this is called.
            s_instance.StartCoroutine(s_instance.InvokeAfterCoroutine(action, wait));
        }


        private IEnumerator InvokeAfterCoroutine(Action action, WaitForSeconds wait)
        {
             yield return wait;
             action();
        }
        
        private FancySettings LoadSettings()
        {
            // Both the loader asset and its settings reference must exist; if either is missing,
            // this throws before any service is set up.
            FancyMobLoader loader = Resources.Load<FancyMobLoader>(FancyMobLoader.DEFAULT_ASSET_NAME);
            if (loader == null)
            {
                throw new System.Exception("Resources 加载 FancySettingsLoader 失败！");
            }

            FancySettings settings = loader.GetSettings();
            if (settings == null)
            {
                throw new Exception("FancySettings is null!");
            }

            return settings;
        }

        private void Awake()
        {
            if (transform != transform.root)
            {
                throw new Exception("FancyMob 的预设体必须在根节点层。");
            }
            
            Debug.Log("[FancyMob] Initializing FancyMob v" + FancyMob.VERSION + " on GameObject " + name);
        }

        internal void InitAll(Action onInitComplete)
        {
            FancySettings settings = LoadSettings();
            
            InitFancyAnalytics(settings);
            // Analytics runs first, so the launch count is already updated when the ads init
            // callback fires.
            InitFancyAds(settings, onInitComplete);
        }

        internal void InitAdsOnly(Action onInitComplete)
        {
            FancySettings settings = LoadSettings();
            InitFancyAds(settings, onInitComplete);
        }

        internal void InitAnalyticsOnly(Action onInitComplete)
        {
            FancySettings settings = LoadSettings();
            InitFancyAnalytics(settings);
            // Runs at once, because analytics setup has no asynchronous step here.
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        private void InitFancyAds(FancySettings settings, Action onComplete)
        {
            // A repeat call only runs the callback again; any changed settings are not applied.
            if (FancyAds.IsInited())
            {
                if (onComplete != null)
                {
                    onComplete();
                }
            }
            else
            {
                // Always uses the Android ad slots from the settings.
                FancyAds.Init(settings.AndroidAdSlots, onComplete);
            
                // The internet check is added only when offline play is disallowed and a prefab is
                // set. FancyAds.Init has already handled the callback either way.
                if (!settings.allowNoInternet)
                {
                    if (settings.noInternetUIPrefab == null)
                    {
                        Debug.LogError("无网络连接的 UI 预设体为 null!");
                        // Without a prefab no notice can be shown, so no check is added.
                        return;
                    }

                    // 添加网络检查
                    FancyInternetCheck internetCheck = gameObject.AddComponent<FancyInternetCheck>();
                    internetCheck.SetUIPrefab(settings.noInternetUIPrefab);   
                }
            }
        }
        
        private void InitFancyAnalytics(FancySettings settings)
        {
            if (FancyAnalytics.IsInited())
            {
                return;
            }
            
            // OnAppStarted runs whenever this gets past the IsInited guard. With vendor None that
            // guard never closes, so each call counts another launch.
            FancyAnalytics.Init(settings.AndroidAnalytics);
            FancyAnalytics.OnAppStarted();
        }
    }
}
