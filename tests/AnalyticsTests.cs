/*
 * Checks FancyMob's analytics: events are read back from DataRangersSdk.Events, the launch count
 * is read across Engine.Restart, and a vendor of None leaves analytics off.
 */
using System.Linq;
using DataRangers;
using Fancy.Mob.Internal.Analytics;
using Xunit;

namespace Fancy.Mob.Tests
{
    public class AnalyticsTests
    {
        [Fact]
        public void EventsReachTheSdkWithTheirValues()
        {
            Engine.Start();
            FancyMob.Init();

            FancyMob.OnGameStarted("1-1");
            FancyMob.OnGameFinished("1-1");
            FancyMob.OnGameFailed("1-2", "out of moves");
            FancyMob.TrackCustomEvent("shop_opened", "coins");

            // Each recorded event becomes its name followed by key=value pairs; the sequence
            // comparison is ordered, so the calls must reach the SDK in the order they were made.
            Assert.Equal(new[]
            {
                "level_start level=1-1",
                "level_finish level=1-1",
                "level_fail level=1-2 cause=out of moves",
                "shop_opened info=coins"
            }, DataRangersSdk.Events.Select(e => e.Key + " " + string.Join(" ", e.Value.Select(v => v.Key + "=" + v.Value))));
        }

        [Fact]
        public void LaunchCountIsKeptAcrossARestart()
        {
            Engine.Start();
            FancyMob.Init();
            Assert.Equal(1, FancyMob.GetAppLaunchCount());

            // Restart is expected to keep what Init stored, so the count goes from 1 to 2.
            Engine.Restart();
            FancyMob.Init();
            Assert.Equal(2, FancyMob.GetAppLaunchCount());
        }

        [Fact]
        public void VendorNoneLeavesAnalyticsOff()
        {
            Engine.Start().AndroidAnalytics.vender = AnalyticsVendor.None;

            FancyMob.Init();

            Assert.False(FancyMob.IsAnalyticsEnabled());
        }
    }
}
