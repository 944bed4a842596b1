// The start: does the engine's part (runs the frames, as the host) and the game's part (its notice prefab and its
// calls), makes each ads and analytics call once and prints what came back, in lines that begin with "> ".
using System;
using System.Threading;
using Fancy.Mob;
using Fancy.Mob.Internal;
using Fancy.Mob.Internal.UI;
using UnityEngine;
using UnityEngine.UI;

// These values are set before Init is called, so they are in place for anything in Init that reads
// Application.version or Application.identifier.
Application.version = "1.0.0";
Application.identifier = "com.example.game";

// The game's no-internet notice: UINoInternet with its three texts, and a spinner.
GameObject notice = new GameObject("UINoInternet");
// The notice is built in code: a UINoInternet with three Text children and a RotateSelf spinner.
// It is then handed to EngineHost as a prefab and put in the settings as noInternetUIPrefab.
UINoInternet noticeUI = notice.AddComponent<UINoInternet>();
noticeUI.tips1 = AddChild<Text>(notice, "tips1");
noticeUI.tips2 = AddChild<Text>(notice, "tips2");
noticeUI.iosTips = AddChild<Text>(notice, "iosTips");
AddChild<RotateSelf>(notice, "spinner").rotateAngleIndex = 2;
EngineHost.KeepAsPrefab(notice);

FancySettings settings = Resources.Load<FancyMobLoader>(FancyMobLoader.DEFAULT_ASSET_NAME).GetSettings();
settings.noInternetUIPrefab = notice;
// The settings are changed before FancyMob.Init runs, so Init reads the changed values. The
// offline phase at the end then counts the UINoInternet objects in the scene.
settings.allowNoInternet = false;

bool inited = false;
// Init reports through a callback, not a return value. RunUntil pumps frames for up to 2 s until
// the flag is set. If it never is, the printed flag stays false.
FancyMob.Init(() => inited = true);
RunUntil(() => inited);
Console.WriteLine("> Init completed: " + inited + "; ads enabled: " + FancyMob.IsAdsServiceEnabled() +
                  "; analytics enabled: " + FancyMob.IsAnalyticsEnabled());

// The ad calls run only when Init left the ads service on. The analytics calls below run either
// way.
if (FancyMob.IsAdsServiceEnabled())
{
    bool? rewarded = null;
    // Nothing has had time to load yet. If the callback does not run during this call, rewarded is
    // still null and prints as an empty text.
    FancyMob.ShowRewardedVideoAd(0, reward => rewarded = reward);
    Console.WriteLine("> Rewarded video asked for before it loaded: completed at once with " + rewarded);

    // The availability check and the show call are wrapped in lambdas. This lets ShowWhenLoaded
    // drive the rewarded video, whose callback also carries a bool, in the same way as the two ad
    // kinds below, whose callbacks take nothing.
    ShowWhenLoaded("Rewarded video", () => FancyMob.IsRewardedVdieoAdAvailable(0),
        onComplete => FancyMob.ShowRewardedVideoAd(0, reward =>
        {
            Console.WriteLine("> Rewarded video completed with " + reward);
            onComplete();
        }));
    ShowWhenLoaded("Interstitial", FancyMob.IsInterstitialAdAvailable, FancyMob.ShowInterstitialAd);
    ShowWhenLoaded("Fullscreen video", FancyMob.IsFullscreenVideoAdAvailable, FancyMob.ShowFullscreenVideoAd);

    string banner = null;
    // Either the displayed or the failed callback sets banner, and RunUntil stops on the first
    // one. If neither arrives within 2 s, "no answer" is printed.
    FancyMob.ShowBannerAd(true, () => banner = "displayed", () => banner = "failed");
    RunUntil(() => banner != null);
    Console.WriteLine("> Banner at the bottom: " + (banner ?? "no answer"));
    FancyMob.HideBannerAd();
    // The condition is never true, so this only pumps about 0.1 s of frames. That gives the hide
    // call time to be answered before the splash is asked for.
    RunUntil(() => false, 0.1f);

    Console.WriteLine("> Splash available: " + FancyMob.IsSplashAdAvailable());
    bool splashCompleted = false;
    // Completion comes only through the callback: from a close, a failure, or a skip on the first
    // launch.
    FancyMob.ShowSplashAd(() => splashCompleted = true);
    RunUntil(() => splashCompleted);
    Console.WriteLine("> Splash completed: " + splashCompleted + "; available after: " + FancyMob.IsSplashAdAvailable());
}

FancyMob.OnGameStarted("1-1");
FancyMob.OnGameFinished("1-1");
FancyMob.OnGameFailed("1-2", "out of moves");
FancyMob.TrackCustomEvent("shop_opened", "coins");
Console.WriteLine("> App launch count: " + FancyMob.GetAppLaunchCount());

// Reachability is switched by hand, and 3 s of game time is run without sleeping. The notice count
// is then printed once for offline and once for online.
Application.internetReachability = NetworkReachability.NotReachable;
RunFrames(3f);
PrintNotice("Offline");
Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
RunFrames(3f);
PrintNotice("Online again");

// Each child gets its own GameObject under the parent's transform. The new component is returned
// so its fields can be set at once.
static T AddChild<T>(GameObject parent, string name) where T : Component
{
    GameObject child = new GameObject(name);
    child.transform.parent = parent.transform;
    return child.AddComponent<T>();
}

// Frames of 10 ms in real time, so that the answers from the ad SDK's thread and the network come in.
static bool RunUntil(Func<bool> done, float seconds = 2f)
{
    // Each turn sleeps 10 ms of real time, then runs one 0.01 s frame. The default of 2 s gives
    // roughly 200 turns, so answers from other threads can arrive and be handed to the engine's
    // thread.
    for (float time = 0f; time < seconds; time += 0.01f)
    {
        if (done()) return true;
        Thread.Sleep(10);
        EngineHost.RunFrame(0.01f);
    }
    // The condition is checked one last time after the time runs out. A result that arrived on the
    // final frame still counts.
    return done();
}

static void RunFrames(float seconds)
{
    // There is no sleep here, so only game time advances, in 0.1 s frames. For example, 3 s is
    // about 30 frames.
    for (float time = 0f; time < seconds; time += 0.1f)
    {
        EngineHost.RunFrame(0.1f);
    }
}

static void ShowWhenLoaded(string kind, Func<bool> isAvailable, Action<Action> show)
{
    // The ad is shown even when it never became available. The printout then says "not loaded",
    // alongside whether its completion callback arrived.
    bool loaded = RunUntil(isAvailable);
    bool completed = false;
    show(() => completed = true);
    RunUntil(() => completed);
    Console.WriteLine("> " + kind + (loaded ? ": loaded and shown" : ": not loaded") + "; completed: " + completed);
}

static void PrintNotice(string when)
{
    UINoInternet[] shown = UnityEngine.Object.FindObjectsOfType<UINoInternet>();
    // The texts are printed only when exactly one notice exists. Zero notices, or more than one,
    // print only the count.
    string tips = shown.Length == 1 ? " (\"" + shown[0].tips1.text + "\" / \"" + shown[0].tips2.text + "\")" : "";
    Console.WriteLine("> " + when + ": notices shown: " + shown.Length + tips + "; Time.timeScale: " + Time.timeScale);
}
