/*
 * Pairs a boost type with its icon inside BoostDescriptionConfig's entry list.
 */
using UnityEngine;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class BoostDescriptionConfigEntry
    {
        public BoostType boostType;
        public Sprite icon;
    }
}
