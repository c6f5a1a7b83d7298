/*
 * Defines the names of unlockable features and maps each boost type to the feature that gates it.
 * Any boost without a mapped feature throws.
 */
using System.Diagnostics;
using UnityEngine;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
    public static class UnlockableFeatures
    {
        /// <summary>
        /// Feature names are strings whose values match their field names; they are the keys passed
        /// to UnlockFeatureCommand and the progress checks.
        /// </summary>
        public static readonly string RESOURCES = "RESOURCES";
        public static readonly string CONSTRUCTION_SITES = "CONSTRUCTION_SITES";
        public static readonly string TIERS = "TIERS";
        public static readonly string DAILY_CHALLENGE = "DAILY_CHALLENGE";
        public static readonly string REMOVE_HINGE_BOOST = "REMOVE_HINGE_BOOST";
        public static readonly string FIREBALL_BOOST = "FIREBALL_BOOST";
        public static readonly string BOMB_RUSH_BOOST = "BOMB_RUSH_BOOST";

        /// <summary>
        /// Only RemoveHinge, Fireball and BombRush have features. Any other boost type throws a
        /// UnityException that names the type, instead of returning null.
        /// </summary>
        public static string GetFeatureForBoost(BoostType boostType)
        {
            switch (boostType)
            {
                case BoostType.RemoveHinge:
                    return REMOVE_HINGE_BOOST;
                case BoostType.Fireball:
                    return FIREBALL_BOOST;
                case BoostType.BombRush:
                    return BOMB_RUSH_BOOST;
                default:
                    throw new UnityException("No game feature type assigned to boost type: " + boostType);
            }
        }

        [Conditional("SPIRIT_BUBBLES_CI")]
        public static void CI_SanityCheckIfFeatureExists(string feature)
        {
        }
    }
}
