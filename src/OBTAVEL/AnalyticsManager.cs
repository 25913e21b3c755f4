namespace OBTAVEL
{
    using System;

    public enum AnalyticsEvents { BearUnlock }

    /// <summary>
    /// Passes game events to whatever analytics is subscribed (AnalyticsUnityLog).
    /// </summary>
    public static class AnalyticsManager
    {
        public static event Action<string, string> OnLogEvent;

        public static void LogEvent(AnalyticsEvents evt, string message)
        {
            if (OnLogEvent != null)
                OnLogEvent(evt.ToString(), message);
        }
    }
}
