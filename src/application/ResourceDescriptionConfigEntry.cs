/*
 * Serializable pair that ties a resource type to its icon sprite in the config asset.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class ResourceDescriptionConfigEntry
    {
        public Resource.Type resourceType;
        public Sprite icon;
    }
}
