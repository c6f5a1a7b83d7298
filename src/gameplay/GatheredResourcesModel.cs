/*
 * Keeps a running count of collected bubbles per color group, in an array indexed by the enum's
 * integer value; nothing here resets the counts.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;
using System.Diagnostics;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class GatheredResourcesModel
	{
		private int[] _collectedBubbles;

		private int ColorGroupToInt(ColorGroup colorGroup)
		{
			return (int)colorGroup;
		}

		[PostConstruct]
		public void OnPostConstruct()
		{
			int colorGroupEnumSize = 5;
			_collectedBubbles = new int[colorGroupEnumSize];
		}

		/// <summary>
		/// Compiled in only when SPIRIT_BUBBLES_CI is defined; throws if any ColorGroup value falls
		/// outside the array.
		/// </summary>
		[Conditional("SPIRIT_BUBBLES_CI")]
		private void CI_ValidateArrayIsLargeEnough()
		{
			List<ColorGroup> colorGroups = EnumUtils.GetValues<ColorGroup>();

			foreach(ColorGroup colorGroup in colorGroups)
			{
				int enumValue = ColorGroupToInt(colorGroup);

				if(enumValue < 0 || enumValue >= _collectedBubbles.Length)
				{
					throw new UnityException("Color group enum is not sequential. This will break.");
				}
			}
		}

		public void CollectBubble(ColorGroup colorGroup)
		{
			// A color group whose value is negative or 5 or more throws IndexOutOfRangeException.
			_collectedBubbles[ColorGroupToInt(colorGroup)] += 1;
		}

		public int GetCollectedBubbles(ColorGroup colorGroup)
		{
			return _collectedBubbles[ColorGroupToInt(colorGroup)];
		}
	}
}
