using System;
using System.Threading;
using Fancy.Mob.Internal;
using TTAds;
using UnityEngine;
using Xunit;

namespace Fancy.Mob.Tests
{
    public class AdsTests
    {
        [Fact]
        public void RewardedVideoCompletesWithTheRewardBeforeItLoadsAndOnceShown()
        {
            Engine.Start();
            FancyMob.Init();
            bool? early = null;
            bool? shown = null;

            // No ad has loaded yet, so the show is expected to call back at once, inside the call,
            // with a reward of true.
            FancyMob.ShowRewardedVideoAd(0, reward => early = reward);
            Assert.True(early);

            Assert.True(Engine.RunUntil(() => FancyMob.IsRewardedVdieoAdAvailable(0)));
            // Once loaded, the ad is used up by the show: it stops being available straight away,
            // and the callback waits for later frames.
            FancyMob.ShowRewardedVideoAd(0, reward => shown = reward);
            Assert.False(FancyMob.IsRewardedVdieoAdAvailable(0));
            Assert.Null(shown);
            Assert.True(Engine.RunUntil(() => shown != null));
            Assert.True(shown);
        }

        [Fact]
        public void RewardedVideoIndexWithAnEmptyIdIsNeverAvailableAndStillRewards()
        {
            // Slot 1 gets an empty id between two real ones; index 2 still becoming available
            // shows that the empty entry does not stop the others from loading.
            Engine.Start().AndroidAdSlots.RewardVideoAdIds = new[] { "945000001", "", "945000002" };
            FancyMob.Init();
            bool? reward = null;

            Assert.True(Engine.RunUntil(() => FancyMob.IsRewardedVdieoAdAvailable(2)));
            Assert.False(FancyMob.IsRewardedVdieoAdAvailable(1));
            // An index that can never load is expected to reward at once, as when no ad is ready.
            FancyMob.ShowRewardedVideoAd(1, earned => reward = earned);
            Assert.True(reward);
        }

        [Fact]
        public void InterstitialIsShownAndCompletesWhenClosed()
        {
            Engine.Start();
            FancyMob.Init();
            bool completed = false;

            Assert.True(Engine.RunUntil(FancyMob.IsInterstitialAdAvailable));
            // The completion waits for the ad to close, so it must still be false right after the
            // Show call and turn true only in later frames.
            FancyMob.ShowInterstitialAd(() => completed = true);
            Assert.False(completed);
            Assert.True(Engine.RunUntil(() => completed));
        }

        [Fact]
        public void FullscreenVideoIsShownAndCompletesWhenClosed()
        {
            Engine.Start();
            FancyMob.Init();
            bool completed = false;

            Assert.True(Engine.RunUntil(FancyMob.IsFullscreenVideoAdAvailable));
            FancyMob.ShowFullscreenVideoAd(() => completed = true);
            Assert.False(completed);
            Assert.True(Engine.RunUntil(() => completed));
        }

        [Fact]
        public void BannerIsDisplayedAndHidden()
        {
            Engine.Start();
            FancyMob.Init();
            bool displayed = false;
            bool failed = false;

            Assert.True(FancyMob.IsBannerAdAvailable());
            // The displayed callback, not the failed one, is expected within the frames that
            // RunUntil runs.
            FancyMob.ShowBannerAd(true, () => displayed = true, () => failed = true);
            Assert.True(Engine.RunUntil(() => displayed));
            Assert.False(failed);
            FancyMob.HideBannerAd();
        }

        [Fact]
        public void SplashIsShownThenCompletedAndCleanedUp()
        {
            Engine.Start();
            FancyMob.Init();
            bool completed = false;

            Assert.True(FancyMob.IsSplashAdAvailable());
            FancyMob.ShowSplashAd(() => completed = true);
            Assert.False(completed);
            Assert.True(Engine.RunUntil(() => completed));
            // A completed splash is expected to be gone, so it no longer reports as available.
            Assert.False(FancyMob.IsSplashAdAvailable());
        }

        [Fact]
        public void SplashIsNotDisplayedOnTheFirstLaunchOnly()
        {
            Engine.Start().AndroidAdSlots.DontDisplaySplashOnFirstLaunch = true;
            FancyMob.Init();
            bool completed = false;

            // With DontDisplaySplashOnFirstLaunch on, the first launch completes inside the call
            // without showing anything.
            FancyMob.ShowSplashAd(() => completed = true);
            Assert.True(completed);

            Engine.Restart().AndroidAdSlots.DontDisplaySplashOnFirstLaunch = true;
            FancyMob.Init();
            completed = false;
            // After Engine.Restart, the second launch shows the splash, so completion comes only
            // in later frames.
            FancyMob.ShowSplashAd(() => completed = true);
            Assert.False(completed);
            Assert.True(Engine.RunUntil(() => completed));
        }

        [Fact]
        public void FailedLoadsAreTriedAgainLaterAndTheBannerReportsTheFailure()
        {
            // An empty app id makes the loads fail: the banner's failure callback fires and no
            // interstitial becomes available.
            Engine.Start().AndroidAdSlots.AdsAppId = "";
            FancyMob.Init();
            bool bannerFailed = false;

            FancyMob.ShowBannerAd(false, null, () => bannerFailed = true);
            Assert.True(Engine.RunUntil(() => bannerFailed));
            Assert.False(FancyMob.IsInterstitialAdAvailable());

            // The SDK gets its app id: the next try, 10 s of game time after the failure, loads.
            TTAdSdk.Start("5000001");
            // The ad is still unavailable after RunFrames(5f), so the retry is expected no sooner
            // than the delay given above.
            Engine.RunFrames(5f);
            Assert.False(FancyMob.IsInterstitialAdAvailable());
            Assert.True(Engine.RunUntil(FancyMob.IsInterstitialAdAvailable));
        }

        [Fact]
        public void DispatcherRunsActionsFromAnotherThreadOnTheNextFrameEvenWhenOneThrows()
        {
            Engine.Start();
            UnityThreadDispatcher.Init();
            int ranOnThread = 0;

            // The worker queues both actions and is joined before any frame runs, so nothing has
            // run yet and ranOnThread stays 0.
            Thread worker = new Thread(() =>
            {
                UnityThreadDispatcher.DispatchInUnityThread(() => throw new InvalidOperationException("fails"));
                UnityThreadDispatcher.DispatchInUnityThread(() => ranOnThread = Environment.CurrentManagedThreadId);
            });
            worker.Start();
            worker.Join();
            Assert.Equal(0, ranOnThread);

            // One frame runs the queue on the test's own thread, and the second action still runs
            // after the first one throws.
            EngineHost.RunFrame(0.1f);
            Assert.Equal(Environment.CurrentManagedThreadId, ranOnThread);
        }
    }
}
