/*
 * Static entry points for business events that pass their arguments straight to GA_Wrapper. The
 * Google Play variant also forwards the receipt and signature, with the store name fixed as
 * "google_play".
 */
using UnityEngine;
using GameAnalyticsSDK.Wrapper;

//Business Event API
namespace GameAnalyticsSDK.Events
{
	public static class GA_Business
	{
		public static void NewEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			GA_Wrapper.AddBusinessEventWithReceipt(currency, amount, itemType, itemId, cartType, receipt, "google_play", signature);
		}
		public static void NewEvent(string currency, int amount, string itemType, string itemId, string cartType)
		{
			GA_Wrapper.AddBusinessEvent(currency, amount, itemType, itemId, cartType);
		}
	}
}
