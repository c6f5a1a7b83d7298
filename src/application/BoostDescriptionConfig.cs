/*
 * Maps each boost type to its description entry through a list kept in a Unity asset.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
    public class BoostDescriptionConfig : ScriptableObject, IBoostDescriptionConfig
    {
        public List<BoostDescriptionConfigEntry> entries = new List<BoostDescriptionConfigEntry>();

        public BoostDescriptionConfigEntry GetDescriptionForType(BoostType boostType)
        {
            // Returns the first entry with this type, or null if no entry has it.
            return entries.Find(entry => entry.boostType == boostType);
        }
    }
}
