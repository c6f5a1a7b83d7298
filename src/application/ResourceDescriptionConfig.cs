/*
 * Asset that holds icon entries by resource type. GetDescriptionForType returns the first entry of
 * the given type, or null when none matches, as List.Find does.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public class ResourceDescriptionConfig : ScriptableObject, IResourceDescriptionConfig
    {
        public List<ResourceDescriptionConfigEntry> entries = new List<ResourceDescriptionConfigEntry>();

        public ResourceDescriptionConfigEntry GetDescriptionForType(Resource.Type type)
        {
            return entries.Find(entry => entry.resourceType == type);
        }
    }
}
