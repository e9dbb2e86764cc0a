// Stands in for UnityEngine.Analytics: custom events are recorded in a list and logged, nothing is sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok = 0, NotInitialized = 1, AnalyticsDisabled = 2 }

    public static class Analytics
    {
        public static readonly List<(string eventName, IDictionary<string, object> eventData)> recordedEvents
            = new List<(string eventName, IDictionary<string, object> eventData)>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            recordedEvents.Add((customEventName, eventData));
            string data = "";
            if (eventData != null) foreach (var kv in eventData) data += " " + kv.Key + "=" + kv.Value;
            Debug.Log("[Analytics] " + customEventName + data);
            // Always returns Ok; the engine can return other results, such as AnalyticsDisabled or
            // NotInitialized.
            return AnalyticsResult.Ok;
        }
    }
}
