/*
 * Results of one level run, carried to the city load and flattened into tracking data.
 * AddToTrackingParameters writes the cannon, objective, companion and context fields under short
 * keys. It then adds the game statistics and the net resources and coins.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.application
{
    public class GameplayResultsParameters
    {
        public bool isObjectiveComplete;
        public bool isFirstWin;
        public bool isNewHighscore;
        public int score;
        public int percentComplete;
        /// <summary>
        /// Only gatheredResources starts non-null; the other references stay null unless a caller
        /// sets them.
        /// </summary>
        public ResourceCollection gatheredResources = new ResourceCollection();
        public LevelTierRewards oneTimeRewards;
        /// <summary>
        /// AddToTrackingParameters dereferences startParameters and gameStatistics directly, so
        /// both must be set before it is called.
        /// </summary>
        public GameplayStartParameters startParameters;
        public GameStatistics gameStatistics;
        
        public CannonResults cannonResults;
        public ObjectiveResults objectiveResults;
        public CompanionResults companionResults;
        public DailyChallengeItem dailyChallengeItemCollected;
        public BuilderTierConfig collectedBuilder;

        public ResultIndependentTrackingData resultIndependentTrackingData;
        
        /// <summary>
        /// The result structs are value types, so any result left unset is tracked as zeros.
        /// </summary>
        public struct CannonResults
        {
            public int shotsGiven;
            public int shotsFired;
            public int shotsLeft;
            public int extraShotsBought;
        }

        public struct ObjectiveResults
        {
            public ObjectiveType objectiveType;
            public int progress;
            public int goal;
        }

        public struct CompanionResults
        {
            public PowerUpType powerUpType;
        }

        public struct DailyChallengeItem
        {
            public bool wasItemFound;
            public int objectiveIndex;
        }

        public struct ResultIndependentTrackingData
        {
            public bool hasBuilder;
            public bool isInDailyChallenge;
        }

        /// <summary>
        /// Existing entries with the same keys are overwritten. Enums are written as their int
        /// values and flags as 1 or 0; for example, isInDailyChallenge true gives "in_dc" = 1.
        /// </summary>
        public void AddToTrackingParameters(Dictionary<string, object> data) 
        {
            data["mmove"] = cannonResults.shotsGiven;
            data["move"] = cannonResults.shotsFired;
            data["mvsleft"] = cannonResults.shotsLeft;
            data["mvs_xtra"] = cannonResults.extraShotsBought;
            data["obj_t"] = (int)objectiveResults.objectiveType;
            data["mobj"] = objectiveResults.goal;
            data["obj"] = objectiveResults.progress;
            data["comp_t"] = (int)companionResults.powerUpType;
            data["s_y"] = percentComplete;
            data["in_dc"] = resultIndependentTrackingData.isInDailyChallenge ? 1 : 0;
            data["bldr"] = resultIndependentTrackingData.hasBuilder ? 1 : 0;

            // "sm_id" is written only when the start parameters carry show-me flow data; otherwise
            // the key is left out.
            if (startParameters.showMeButtonFlowTrackingData != null)
            {
                data["sm_id"] = startParameters.showMeButtonFlowTrackingData.uuid;
            }

            gameStatistics.AddToTrackingParameters(data);

            TrackingService.AddNetResourcesToParameters(gatheredResources, data);

            // Missing one-time rewards count as 0 coins; rewards of 50 coins pass 50.
            int oneTimeCoins = oneTimeRewards == null ? 0: oneTimeRewards.coins;
            TrackingService.AddNetCoinsToParameters(oneTimeCoins, data);
        }
    }
}
