/*
 * Maps building types to description entries through a list kept in a Unity asset.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    public class BuilderDescriptionsConfig : ScriptableObject, IBuilderDescriptionsConfig
    {
        public List<BuilderDescriptionConfigEntry> entries = new List<BuilderDescriptionConfigEntry>();

        public BuilderDescriptionConfigEntry GetDescriptionForType(BuildingType type)
        {
            // Returns the first entry with this type, or null when none matches.
            return entries.Find(entry => entry.buildingType == type);
        }
    }
}
