/*
 * Shows at most one no-internet popup from a prefab and pauses the game while the popup exists.
 * Static methods hold the prefab and the live instance. Start fills in the text for the system
 * language and sets timeScale to 0, and OnDestroy sets it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fancy.Mob.Internal.UI {
    public class UINoInternet : MonoBehaviour
    {
        public Text tips1;
        public Text tips2;
        public Text iosTips;

        private static GameObject s_instance;
        private static GameObject s_prefab;

        internal static void SetPrefab(GameObject prefab)
        {
            s_prefab = prefab;
        }
        
        internal static void ShowUI()
        {
            if (s_instance != null)
            {
                return;
            }
            
            // SetPrefab must have been called first. The instance is kept, so later calls return
            // early until HideUIIfNeeds destroys it.
            s_instance = GameObject.Instantiate(s_prefab, Vector3.zero, Quaternion.identity);
        }

        internal static bool IsShowingUI()
        {
            return s_instance != null;
        }

        internal static void HideUIIfNeeds()
        {
            if (s_instance == null)
            {
                return;
            }
            
            GameObject.Destroy(s_instance);
            s_instance = null;
        }
        
        void OnDestroy()
        {
            // Restores normal speed regardless of the timeScale that was in effect before the
            // popup appeared.
            Time.timeScale = 1f;
        }

        void Start()
        {
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                tips1.text = "貌似你没有网络啊亲~";
                tips2.text = "稍后连上网络再回来玩吧，等你呦~";
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                tips1.text = "貌似你沒有網路啊親~";
                tips2.text = "稍後連上網路再回來玩吧，等你呦~";
            }
            else
            {
                tips1.text = "Oops, looks like you have no internet.";
                tips2.text = "Connect to the Internet and come back later, waiting for you~";
            }

            Time.timeScale = 0f;
        }
    }
}
