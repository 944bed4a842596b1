/*
 * Tests the no-internet check with allowNoInternet off and a notice prefab set. While the device
 * is offline, exactly one notice is expected, with its text in the current UI culture and time
 * paused. Once the network returns, the notice goes away and time runs again. Checking is expected
 * to stop after a run of reachable checks and to start again when focus comes back. A last test
 * checks that RotateSelf turns in unscaled time.
 */
using System.Globalization;
using Fancy.Mob.Internal;
using Fancy.Mob.Internal.UI;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Fancy.Mob.Tests
{
    public class InternetCheckTests
    {
        [Theory]
        [InlineData("en-US", "Oops, looks like you have no internet.")]
        [InlineData("zh-CN", "貌似你没有网络啊亲~")]
        public void NoticeShowsOnceWhileOfflineWithTimePausedAndGoesWhenOnline(string culture, string tips)
        {
            // The culture is set before Start and Init, so the notice's texts follow it, as the
            // two InlineData rows expect.
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            FancySettings settings = Engine.Start();
            settings.allowNoInternet = false;
            settings.noInternetUIPrefab = Engine.NoticePrefab();
            Application.internetReachability = NetworkReachability.NotReachable;
            FancyMob.Init();

            // Five seconds is 50 frames of 0.1 s.
            Engine.RunFrames(5f);
            UINoInternet[] shown = Object.FindObjectsOfType<UINoInternet>();
            Assert.Single(shown);
            Assert.Equal(tips, shown[0].tips1.text);
            Assert.Equal(0f, Time.timeScale);

            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // 2.5 s, or 25 frames, is expected to be enough for a check to see the network back,
            // remove the notice and set timeScale back to 1.
            Engine.RunFrames(2.5f);
            Assert.Empty(Object.FindObjectsOfType<UINoInternet>());
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ChecksStopAfterFiveReachableChecksAndStartAgainOnRegainedFocus()
        {
            FancySettings settings = Engine.Start();
            settings.allowNoInternet = false;
            settings.noInternetUIPrefab = Engine.NoticePrefab();
            FancyMob.Init();

            // 11 s online is expected to cover the five reachable checks after which checking
            // stops, so the next 4 s offline show no notice.
            Engine.RunFrames(11f);
            Application.internetReachability = NetworkReachability.NotReachable;
            Engine.RunFrames(4f);
            Assert.Empty(Object.FindObjectsOfType<UINoInternet>());

            // Losing and then regaining focus starts the checks again, so one notice is expected
            // within 2.5 s.
            EngineHost.SendFocus(false);
            EngineHost.SendFocus(true);
            Engine.RunFrames(2.5f);
            Assert.Single(Object.FindObjectsOfType<UINoInternet>());
        }

        [Fact]
        public void RotateSelfTurnsOnlyItsAxisInUnscaledTime()
        {
            Engine.Start();
            GameObject spinner = new GameObject("spinner");
            spinner.transform.localEulerAngles = new Vector3(10f, 20f, 0f);
            RotateSelf rotate = spinner.AddComponent<RotateSelf>();
            // Index 2 selects z. Over 10 frames of 0.1 s with timeScale 0, z goes from 0 to 30
            // while x and y stay put.
            rotate.rotateAngleIndex = 2;
            Time.timeScale = 0f;

            Engine.RunFrames(1f);

            Assert.Equal(10f, spinner.transform.localEulerAngles.x, 3);
            Assert.Equal(20f, spinner.transform.localEulerAngles.y, 3);
            Assert.Equal(30f, spinner.transform.localEulerAngles.z, 3);
        }
    }
}
