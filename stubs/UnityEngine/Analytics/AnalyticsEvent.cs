/*
 * Stand-in for Unity's analytics service: prints each event with its data, and nothing more.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void Custom(string customEventName, IDictionary<string, object> eventData = null)
        {
            string data = eventData == null ? "" : " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}";
            Console.WriteLine("Analytics: " + customEventName + data);
        }
    }
}
