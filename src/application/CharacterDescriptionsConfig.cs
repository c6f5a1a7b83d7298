/*
 * Maps character types to description entries through a list kept in a Unity asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public class CharacterDescriptionsConfig : ScriptableObject, ICharacterDescriptionsConfig
    {
        public List<CharacterDescriptionsConfigEntry> entries = new List<CharacterDescriptionsConfigEntry>();

        public CharacterDescriptionsConfigEntry GetDescriptionForType(CharacterType type)
        {
            // Returns the first entry with this type, or null when none matches.
            return entries.Find(entry => entry.characterType == type);
        }
    }
}
