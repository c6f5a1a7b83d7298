/*
 * Per-city validation rules for companions: which power-up types a city allows, and whether a
 * level may be played without a companion. Cities outside the handled cases log an error and
 * return false.
 */
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.city.config
{

    public static class LevelCompanionValidationHelper
    {

        /// <summary>
        /// Cities 1 and 2 allow Bomb, Firecracker and JumpingBomb, and city 3 also allows FireBomb.
        /// For example, (3, FireBomb) is true and (2, FireBomb) is false.
        /// </summary>
        public static bool IsPowerUpValidInCity(int city, PowerUpType powerUpType)
        {
            switch (city)
            {
                case 1:
                case 2:
                    return powerUpType == PowerUpType.Bomb || powerUpType == PowerUpType.Firecracker || powerUpType == PowerUpType.JumpingBomb;
                case 3:
                    return powerUpType == PowerUpType.Bomb || powerUpType == PowerUpType.Firecracker || powerUpType == PowerUpType.JumpingBomb || powerUpType == PowerUpType.FireBomb;
            }
            Debug.LogError("No power-up validation for city: " + city);
            return false;
        }

        /// <summary>
        /// Only city 1 levels 1 to 10 inclusive may go without a companion. Level 10 is true and
        /// level 11 false, and cities 2 and 3 return false without logging.
        /// </summary>
        public static bool IsLevelWithoutCompanionValid(NodePath nodePath)
        {
            int minLevel;
            int maxLevel;
            switch (nodePath.city)
            {
                case 1:
                    minLevel = 1;
                    maxLevel = 10;
                    break;
                case 2:
                case 3:
                    return false;
                default:
                    Debug.LogError("No companion validation for city: " + nodePath.city);
                    return false;
            }
            return nodePath.level >= minLevel && nodePath.level <= maxLevel;
        }
    }

}
