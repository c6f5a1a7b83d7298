/*
 * Pairs a building type with its icon inside BuilderDescriptionsConfig's entry list.
 */
using UnityEngine;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class BuilderDescriptionConfigEntry
    {
        public BuildingType buildingType;
        public Sprite icon;
    }
}
