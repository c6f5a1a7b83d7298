using System;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// The icons of the level objectives.
    /// </summary>
    public class ObjectiveDescriptionsConfig : ScriptableObject
    {
        [Serializable]
        public class Entry
        {
            public ObjectiveType objectiveType;
            public Sprite menuIcon;
        }

        public List<Entry> entries = new List<Entry>();

        /// <summary>
        /// Null when the objective has no entry.
        /// </summary>
        public Entry GetConfig(ObjectiveType objectiveType)
        {
            return entries.Find((entry) => entry.objectiveType == objectiveType);
        }
    }
}
