// Stand-in for UnityEngine.Analytics (Unity Analytics): an event is printed, not sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("[analytics] " + customEventName + " {" +
                string.Join(", ", eventData.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture))) + "}");
            // Always Ok here; Unity can also return failure values.
            return AnalyticsResult.Ok;
        }
    }
}
