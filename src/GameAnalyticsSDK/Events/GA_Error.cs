/*
 * Forwards error events, each with a severity and a message, to GA_Wrapper through a private
 * helper that adds no checks.
 */
using GameAnalyticsSDK.Wrapper;

//Error Event API
namespace GameAnalyticsSDK.Events
{
    public static class GA_Error
    {
        public static void NewEvent(GAErrorSeverity severity, string message)
        {
            CreateNewEvent(severity, message);
        }
        
        private static void CreateNewEvent(GAErrorSeverity severity, string message)
        {
            GA_Wrapper.AddErrorEvent(severity, message);
        }
    }
}
