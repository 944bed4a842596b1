/*
 * Sends each analytics call to the DataRangers SDK as one tracked event with a dictionary of
 * string values. Init starts the SDK with the app id, channel and app name from AnalyticsConfig.
 * The level calls use fixed event names with the level under "level". A custom event uses its own
 * id as the name and puts the info under "info".
 */
using System.Collections.Generic;
using DataRangers;

namespace Fancy.Mob.Internal.Analytics
{
    /// <summary>
    /// DataRangers 统计 SDK 的实现：each call is sent as that SDK's event with its values.
    /// </summary>
    public class DataRangersAnalytics : IAnalytics
    {
        public void Init(AnalyticsConfig config)
        {
            DataRangersSdk.Start(config.appId, config.channel, config.appName);
        }

        public void StartLevel(string level)
        {
            // For example, StartLevel("1-1") tracks "level_start" with level=1-1.
            DataRangersSdk.Track("level_start", new Dictionary<string, string> { { "level", level } });
        }

        public void FinishLevel(string level)
        {
            DataRangersSdk.Track("level_finish", new Dictionary<string, string> { { "level", level } });
        }

        public void FailLevel(string level, string cause)
        {
            // For example, FailLevel("1-2", "out of moves") tracks "level_fail" with level=1-2 and
            // cause=out of moves.
            DataRangersSdk.Track("level_fail", new Dictionary<string, string> { { "level", level }, { "cause", cause } });
        }

        public void CustomEvent(string eventId, string info)
        {
            // The caller's event id becomes the event name, so custom ids share one namespace with
            // the level events above.
            DataRangersSdk.Track(eventId, new Dictionary<string, string> { { "info", info } });
        }
    }
}
