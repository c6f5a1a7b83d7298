/*
 * Holds the per-play mapping filled by AssignColorsToGroupsCommand and answers the reverse
 * question: which group a given colour belongs to.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The colour each colour group has in this play of the level.
    /// </summary>
    public class BubbleColorModel
    {
        public Dictionary<ColorGroup, BubbleColor> groupToColorMap = new Dictionary<ColorGroup, BubbleColor>();

        public ColorGroup ColorGroupFromColor(BubbleColor color)
        {
            // A linear search over the groups in which the first group holding the colour wins.
            // That group is unique, because colours are drawn without repeats.
            foreach (KeyValuePair<ColorGroup, BubbleColor> pair in groupToColorMap)
            {
                if (pair.Value == color)
                {
                    return pair.Key;
                }
            }
            throw new UnityException("No color group is assigned the color " + color);
        }
    }
}
