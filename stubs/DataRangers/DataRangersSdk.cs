// Stand-in for the DataRangers analytics SDK (sends nothing anywhere): only the calls that DataRangersAnalytics makes.
// It keeps the events it is sent, in order, with their values, and prints each.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataRangers
{
    public static class DataRangersSdk
    {
        private static string s_appId;

        /// <summary>The events received since the start, in order.</summary>
        public static List<KeyValuePair<string, Dictionary<string, string>>> Events =
            new List<KeyValuePair<string, Dictionary<string, string>>>();

        public static void Start(string appId, string channel, string appName)
        {
            s_appId = appId;
            Console.WriteLine("[DataRangers stand-in] Started app " + appId + " (" + appName + ") on channel " + channel);
        }

        /// <summary>Nothing is sent before the SDK is started.</summary>
        public static void Track(string eventName, Dictionary<string, string> values)
        {
            if (s_appId == null) return;

            Events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, values));
            Console.WriteLine("[DataRangers stand-in] " + eventName + " " +
                              string.Join(", ", values.Select(value => value.Key + "=" + value.Value)));
        }
    }
}
