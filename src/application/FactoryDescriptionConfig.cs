/*
 * Asset that maps resource types to factory building sprites.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public class FactoryDescriptionConfig : ScriptableObject, IFactoryDescriptionConfig
    {
        public List<FactoryDescriptionConfigEntry> entries = new List<FactoryDescriptionConfigEntry>();

        public FactoryDescriptionConfigEntry GetDescriptionForType(Resource.Type type)
        {
            // Find returns the first entry that matches, or null when none does.
            return entries.Find(entry => entry.resourceType == type);
        }
    }
}
