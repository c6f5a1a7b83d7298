/*
 * Maps each bubble colour to a fixed RGB tint, used both for the aiming line and for the explosion
 * particles spawned by BubblesEngine.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public static class BubbleColorExtensions
    {
        /// <summary>
        /// The tint of a bubble colour, as used for the aiming line.
        /// </summary>
        public static Color ToColor(this BubbleColor color)
        {
            switch (color)
            {
                case BubbleColor.Blue:
                    return new Color(0f, 0.4f, 1f);
                case BubbleColor.Green:
                    return new Color(0.2f, 0.8f, 0.2f);
                case BubbleColor.Orange:
                    return new Color(1f, 0.5f, 0f);
                case BubbleColor.Pink:
                    return new Color(1f, 0.4f, 0.7f);
                case BubbleColor.Purple:
                    return new Color(0.6f, 0.2f, 0.8f);
                case BubbleColor.Red:
                    return new Color(0.9f, 0.1f, 0.1f);
                case BubbleColor.Yellow:
                    return new Color(1f, 0.9f, 0.1f);
                default:
                    // A colour value with no case here throws instead of falling back to a default
                    // tint.
                    throw new UnityException("No tint for bubble color " + color);
            }
        }
    }
}
