/*
 * Tests the fetch of ads settings from a server. A local TCP server, set as the HTTP proxy,
 * answers for each app id from a JSON file. Each case checks whether ads end up on, and whether a
 * fresh launch would ask the server again. A proxy that does not answer must still let Init
 * complete, with ads on.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Fancy.Mob.Internal.Ads;
using Xunit;

namespace Fancy.Mob.Tests
{
    public class ServerConfigTests
    {
        /// <summary>
        /// With status 1 and version 1.0.0, matching Application.version, ads follow ads_enabled,
        /// and the next launch asks again only when ads_enabled is 0. Version 0.9.0 leaves ads on
        /// and stops further asking. Status 0, or no entry for the app, leaves ads on and asks
        /// again.
        /// </summary>
        [Theory]
        [InlineData("{\"status\": 1, \"version\": \"1.0.0\", \"ads_enabled\": 0}", false, true)]
        [InlineData("{\"status\": 1, \"version\": \"1.0.0\", \"ads_enabled\": 1}", true, false)]
        [InlineData("{\"status\": 1, \"version\": \"0.9.0\", \"ads_enabled\": 0}", true, false)]
        [InlineData("{\"status\": 0, \"version\": \"1.0.0\", \"ads_enabled\": 0}", true, true)]
        [InlineData(null, true, true)]
        public void ServerAnswerSwitchesAdsAndDecidesWhetherTheNextLaunchAsks(string config, bool adsEnabled, bool asksAgain)
        {
            Engine.Start().AndroidAdSlots.UseConfigOnServer = true;
            // The stand-in server, reached as the proxy; an app it does not list gets an HTTP error.
            File.WriteAllText("apps.json", config == null ? "{}" : "{\"com.example.game\": " + config + "}");
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            Task.Run(() => AdsConfigServer.Serve(server, Path.GetFullPath("apps.json")));
            // HttpClient instances that use the default proxy send their requests through this
            // server.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
            bool completed = false;

            FancyMob.Init(() => completed = true);
            // The answer comes over the network, so Init returns before calling back, and frames
            // must run until it completes.
            Assert.False(completed);
            Assert.True(Engine.RunUntil(() => completed));
            server.Stop();

            Assert.Equal(adsEnabled, FancyMob.IsAdsServiceEnabled());
            // Restart clears statics and rereads PlayerPrefs, so the next line sees only what was
            // saved.
            Engine.Restart();
            Assert.Equal(asksAgain, AdsServerConfig.ShouldCheckServerConfig());
        }

        [Fact]
        public void InitCompletesWithAdsOnWhenNothingAnswers()
        {
            Engine.Start().AndroidAdSlots.UseConfigOnServer = true;
            // The listener is started and stopped at once, so the port is known but nothing
            // listens on it.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            closed.Stop();
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
            bool completed = false;

            FancyMob.Init(() => completed = true);

            Assert.True(Engine.RunUntil(() => completed));
            Assert.True(FancyMob.IsAdsServiceEnabled());
        }
    }
}
