/*
 * Records progression events with one to three levels of progression names and an optional integer
 * score, all handed to GA_Wrapper. Each public overload fills the levels it lacks with null and
 * passes a null score when it has none. Every call therefore lands in one private helper, which
 * picks the scored or unscored wrapper call.
 */
using UnityEngine;
using GameAnalyticsSDK.Wrapper;

//Progression Event API
namespace GameAnalyticsSDK.Events
{
    public static class GA_Progression
    {
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01)
        {
            CreateEvent(progressionStatus, progression01, null, null, null);
        }
        
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02)
        {
            CreateEvent(progressionStatus, progression01, progression02, null, null);
        }
        
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03)
        {
            CreateEvent(progressionStatus, progression01, progression02, progression03, null);
        }
        
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, int score)
        {
            CreateEvent(progressionStatus, progression01, null, null, score);
        }
        
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            CreateEvent(progressionStatus, progression01, progression02, null, score);
        }
        
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            CreateEvent(progressionStatus, progression01, progression02, progression03, score);
        }
        
        private static void CreateEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int? score)
        {
            // A score of zero still counts as present and goes through the scored call; only the
            // overloads that take no score reach the unscored path.
            if (score.HasValue)
                GA_Wrapper.AddProgressionEventWithScore(progressionStatus, progression01, progression02, progression03, score.Value);
            else
                GA_Wrapper.AddProgressionEvent(progressionStatus, progression01, progression02, progression03);
        }
    }
}
