// Stand-in for the Umeng analytics service (Umeng.Analytics): plain, every call is recorded in Calls,
// e.g. "StartWithAppKeyAndChannelId(key,channel)" or "Event(id,label)".
using System.Collections.Generic;

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<string> Calls = new List<string>();

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Calls.Add("StartWithAppKeyAndChannelId(" + appKey + "," + channelId + ")");
        }

        public static void Event(string eventId, string label)
        {
            Calls.Add("Event(" + eventId + "," + label + ")");
        }

        internal static void Reset()
        {
            Calls.Clear();
        }
    }
}
