/*
 * Serves the boost shop's packs for each boost type from two fields per type: a list that orders
 * the pack ids and a dictionary of packs keyed by id. Both lookups switch on the type and throw
 * ArgumentException for any other type, so only RemoveHinge, Fireball and BombRush have a shop. A
 * caller walks the order list and resolves each id through GetBoostShopItemConfigForId, so every
 * listed id needs a matching key in the dictionary of the same type.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Boost packs per boost type, keyed by pack id, and the order in which the shop shows them.
    /// </summary>
    [System.Serializable]
    public class BoostShopConfig : IConfig
    {
        public List<string> removeHingeBoostsDisplayOrder = new List<string>();
        public List<string> fireballBoostsDisplayOrder = new List<string>();
        public List<string> bombRushBoostsDisplayOrder = new List<string>();
        public Dictionary<string, BoostShopItemConfig> removeHingeBoostItems = new Dictionary<string, BoostShopItemConfig>();
        public Dictionary<string, BoostShopItemConfig> fireballBoostItems = new Dictionary<string, BoostShopItemConfig>();
        public Dictionary<string, BoostShopItemConfig> bombRushBoostItems = new Dictionary<string, BoostShopItemConfig>();

        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes the config.
        /// </summary>
        public List<string> GetDisplayOrder(BoostType boostType)
        {
            switch (boostType)
            {
                case BoostType.RemoveHinge:
                    return removeHingeBoostsDisplayOrder;
                case BoostType.Fireball:
                    return fireballBoostsDisplayOrder;
                case BoostType.BombRush:
                    return bombRushBoostsDisplayOrder;
                default:
                    throw new System.ArgumentException("No boost shop for boost type " + boostType);
            }
        }

        public BoostShopItemConfig GetBoostShopItemConfigForId(BoostType boostType, string id)
        {
            // The dictionary indexer throws KeyNotFoundException for an id that is not a key of
            // this type's packs.
            return GetItems(boostType)[id];
        }

        private Dictionary<string, BoostShopItemConfig> GetItems(BoostType boostType)
        {
            switch (boostType)
            {
                case BoostType.RemoveHinge:
                    return removeHingeBoostItems;
                case BoostType.Fireball:
                    return fireballBoostItems;
                case BoostType.BombRush:
                    return bombRushBoostItems;
                default:
                    throw new System.ArgumentException("No boost shop for boost type " + boostType);
            }
        }
    }
}
