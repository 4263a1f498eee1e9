/*
 * Stand-in for Unity's analytics service: the older call for a custom event, printed the same way.
 */
namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            AnalyticsEvent.Custom(customEventName);
        }
    }
}
