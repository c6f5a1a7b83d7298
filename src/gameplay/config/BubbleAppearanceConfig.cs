/*
 * A ScriptableObject asset maps each BubbleColor to a SpriteCollection through a list of
 * serializable entries. GetCollection scans that list in order and returns the first matching
 * collection, or throws a UnityException naming the colour when no entry has it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// The sprite collection of each bubble colour.
    /// </summary>
    public class BubbleAppearanceConfig : ScriptableObject
    {
        [Serializable]
        public class Entry
        {
            public BubbleColor color;
            public SpriteCollection collection;
        }

        public List<Entry> entries = new List<Entry>();

        public SpriteCollection GetCollection(BubbleColor color)
        {
            // Duplicate colours are allowed, but only the first entry for a colour is ever
            // returned.
            foreach (Entry entry in entries)
            {
                if (entry.color == color)
                {
                    return entry.collection;
                }
            }
            throw new UnityException("No sprite collection for bubble color " + color);
        }
    }
}
