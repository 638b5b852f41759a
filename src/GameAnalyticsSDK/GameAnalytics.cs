/*
 * Forwards a design event's name and value unchanged to GA_Design.NewEvent.
 */
using GameAnalyticsSDK.Events;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName, float eventValue)
		{
			GA_Design.NewEvent(eventName, eventValue);
		}
	}
}
