/*
 * Checks that Init, using the settings shipped as a resource, calls its callback before returning
 * and leaves both ads and analytics on.
 */
using Xunit;

namespace Fancy.Mob.Tests
{
    public class InitTests
    {
        [Fact]
        public void InitLoadsTheShippedSettingsAndStartsAdsAndAnalytics()
        {
            Engine.Start();
            bool completed = false;

            FancyMob.Init(() => completed = true);

            Assert.True(completed);
            Assert.True(FancyMob.IsAdsServiceEnabled());
            Assert.True(FancyMob.IsAnalyticsEnabled());
        }
    }
}
