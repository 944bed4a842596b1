// Stand-in for the TT ad network's Android SDK (an ad service; not rebuilt, shows no ads): only the calls that
// TTAndroidNativeAds makes. It answers every call on a thread of its own, as the SDK does.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace TTAds
{
    /// <summary>The SDK's callbacks for one ad kind; they come on the SDK's thread.</summary>
    public interface IAdListener
    {
        void OnLoaded(string slotId);
        void OnError(string slotId, string message);
        void OnShown(string slotId);
        void OnClicked(string slotId);
        void OnClosed(string slotId, bool watchedToEnd);
    }

    public static class TTAdSdk
    {
        private static BlockingCollection<Action> s_calls = new BlockingCollection<Action>();
        private static Thread s_thread = StartThread();
        private static string s_appId;
        private static HashSet<string> s_loaded = new HashSet<string>();

        private static Thread StartThread()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action call in s_calls.GetConsumingEnumerable())
                {
                    call();
                }
            });
            thread.IsBackground = true;
            thread.Name = "TTAdSdk";
            thread.Start();
            return thread;
        }

        public static void Start(string appId)
        {
            s_calls.Add(() => s_appId = appId);
        }

        public static void LoadAd(string slotId, IAdListener listener)
        {
            s_calls.Add(() =>
            {
                if (Load(slotId, listener)) s_loaded.Add(slotId);
            });
        }

        /// <summary>Shows a loaded ad: it is reported shown, then closed, watched to the end.</summary>
        public static void ShowAd(string slotId, IAdListener listener)
        {
            s_calls.Add(() =>
            {
                if (s_loaded.Remove(slotId)) ShowLoaded(slotId, listener);
                else listener.OnError(slotId, "ad " + slotId + " is not loaded");
            });
        }

        /// <summary>Loads and shows the splash ad at once.</summary>
        public static void ShowSplashAd(string slotId, IAdListener listener)
        {
            s_calls.Add(() =>
            {
                if (Load(slotId, listener)) ShowLoaded(slotId, listener);
            });
        }

        public static void ShowBannerAd(string slotId, bool atBottom, IAdListener listener)
        {
            s_calls.Add(() =>
            {
                if (!Load(slotId, listener)) return;
                Console.WriteLine("[TTAdSdk stand-in] Banner " + slotId + " at the " + (atBottom ? "bottom" : "top"));
                listener.OnShown(slotId);
            });
        }

        public static void HideBannerAd()
        {
            s_calls.Add(() => Console.WriteLine("[TTAdSdk stand-in] Banner removed"));
        }

        /// <summary>A load succeeds for a slot id, once the SDK was started with an app id.</summary>
        private static bool Load(string slotId, IAdListener listener)
        {
            string error = string.IsNullOrEmpty(s_appId) ? "SDK not started with an app id"
                : string.IsNullOrEmpty(slotId) ? "no slot id" : null;
            if (error == null) listener.OnLoaded(slotId);
            else listener.OnError(slotId, error);
            return error == null;
        }

        private static void ShowLoaded(string slotId, IAdListener listener)
        {
            listener.OnShown(slotId);
            listener.OnClosed(slotId, true);
        }
    }
}
