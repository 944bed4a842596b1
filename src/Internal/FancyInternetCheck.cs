/*
 * Polls internet reachability while the app has focus. It shows the no-internet UI while the
 * network is unreachable and hides it when the network comes back. Checking restarts on Start and
 * on each focus gain, and the component stops itself by disabling once enough reachable checks
 * have been counted.
 */
using UnityEngine;
using Fancy.Mob.Internal.UI;

namespace Fancy.Mob.Internal
{

    [DisallowMultipleComponent]
    public class FancyInternetCheck : MonoBehaviour
    {
        /// <summary>
        /// Checking stops after 5 reachable results, with one check every 2 s, so after 10 s at the least.
        /// </summary>
        private const int MAX_CHECK_TIMES = 5;
        private const float CHECK_WAIT_INTEVAL = 2f;
        private GameObject _uiPrefab;
        
        private bool _checkingInternet = false;
        private int _networkReachableCount = 0;
        private float _waitTimer = 0f;

        internal void SetUIPrefab(GameObject prefab)
        {
            // The prefab goes to a static field on UINoInternet, not to this component.
            UINoInternet.SetPrefab(prefab);
        }

        private void OnApplicationFocus(bool focusStatus)
        {
            if (focusStatus)
            {
                StartCheckingInternet();
            }
            else
            {
                _checkingInternet = false;
            }
        }

        private void Start()
        {
            StartCheckingInternet();
        }

        private void Update()
        {
            if (_checkingInternet)
            {
                // Unscaled time keeps the timer running while UINoInternet holds Time.timeScale at
                // 0.
                _waitTimer += Time.unscaledDeltaTime;
        
                if (_waitTimer >= CHECK_WAIT_INTEVAL)
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        // 同一时间只展示一个弹窗
                        UINoInternet.ShowUI();
                    }
                    else
                    {
                        UINoInternet.HideUIIfNeeds();
                
                        // Reachable checks add up even with unreachable ones between them; only
                        // StartCheckingInternet resets the count. Example: one reachable check,
                        // one unreachable, then four reachable checks stop checking at the sixth
                        // check, 12 s in.
                        _networkReachableCount++;
                        if (_networkReachableCount >= MAX_CHECK_TIMES)
                        {
                            StopCheckingInternet();
                        }
                    }
                
                    _waitTimer = 0f;
                }
            }
        }

        private void StartCheckingInternet()
        {
            _checkingInternet = true;
            _networkReachableCount = 0;
            _waitTimer = 0f;
            enabled = true;
        }

        private void StopCheckingInternet()
        {
            _checkingInternet = false;
            enabled = false;
        }
    }    
}
