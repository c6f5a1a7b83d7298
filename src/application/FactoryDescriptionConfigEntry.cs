/*
 * One resource type paired with the sprite of its building.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class FactoryDescriptionConfigEntry
    {
        public Resource.Type resourceType;
        public Sprite buildingSprite;
    }
}
