/*
 * Holds the saved coins, lives, daily challenge and boost counts as public serializable fields,
 * and hands them out through the read-only interface, whose getters return the stored objects
 * themselves rather than copies.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The player's saved inventory. Boost amounts are keyed by the BoostType name; a boost never
    /// owned counts as 0.
    /// </summary>
    [System.Serializable]
    public class UserInventory : IUserInventoryReadonly
    {
        public int coins;
        public LivesModel livesModel = new LivesModel();
        public DailyChallengeModel dailyChallengeModel = new DailyChallengeModel();
        public Dictionary<string, int> boosts = new Dictionary<string, int>();

        public int GetCoins()
        {
            return coins;
        }

        public ILivesModelReadonly GetLivesModel()
        {
            return livesModel;
        }

        public DailyChallengeModel GetDailyChallengeModel()
        {
            return dailyChallengeModel;
        }

        public int GetBoostAmount(BoostType boostType)
        {
            int amount;
            // Keys are matched by the enum member's name, so a saved count follows that name and
            // not the member's numeric value.
            boosts.TryGetValue(boostType.ToString(), out amount);
            return amount;
        }
    }
}
