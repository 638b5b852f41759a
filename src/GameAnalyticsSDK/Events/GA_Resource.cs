/*
 * Forwards resource events (flow type, currency, amount, item type and id) unchanged to
 * GA_Wrapper.
 */
using GameAnalyticsSDK.Wrapper;

//Resource Event API
namespace GameAnalyticsSDK.Events
{
    public static class GA_Resource
    {
        public static void NewEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            GA_Wrapper.AddResourceEvent(flowType, currency, amount, itemType, itemId);
        }
    }
}
