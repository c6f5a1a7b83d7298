/*
 * Picks cannon bubble colors at random, weighted by configured probability and evened out over
 * sequences. Each color group with a positive probability becomes a ColorState whose cap per
 * sequence is its probability divided by the lowest probability, rounded. A pick draws, by weight,
 * among colors that are in the caller's set and still under their cap, and counts the use. When no
 * allowed color can still be picked, or a count has gone over its cap, all counts reset and a new
 * sequence begins. Subclasses can override GetNextColor and IsAllowedToMakeColorUseful.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;
using Random = UnityEngine.Random;

namespace alsanor.spiritbubbles.gameplay
{
	public class CannonRule
	{
		protected List<ColorState> _colorStates;
		private readonly CannonSpawningRuleConfig _config;

		/// <summary>
		/// groupToColorMap needs an entry for every group with a positive probability, or the
		/// dictionary lookup in Setup throws.
		/// </summary>
		public CannonRule(CannonSpawningRuleConfig config, Dictionary<ColorGroup, BubbleColor> groupToColorMap)
		{
			_config = config;
			Setup(groupToColorMap);
		}

		public virtual BubbleColor GetNextColor(HashSet<BubbleColor> colorsToChooseFrom)
		{
			return GetColorFromConfig(colorsToChooseFrom);
		}

		/// <summary>
		/// True if at least one of this rule's colors is in the set; an empty set gives false.
		/// </summary>
		public bool ContainsColors(HashSet<BubbleColor> colors)
		{
			bool contained = false;
			foreach (ColorState colorState in _colorStates)
			{
				if (colors.Contains(colorState.color))
				{
					contained = true;
					break;
				}
			}
			return contained;
		}

		public virtual bool IsAllowedToMakeColorUseful
		{
			get { return true; }
		}

		public CannonSpawningRuleConfig config
		{
			get { return _config; }
		}

		private void Setup(Dictionary<ColorGroup, BubbleColor> groupToColorMap)
		{
			_colorStates = new List<ColorState>();
			// Index i in spawningProbabilities is read as ColorGroup i. For [0.5, 0, 0.25], group
			// 1 gets no state.
			for (int i = 0; i < _config.spawningProbabilities.Length; ++i)
			{
				if (_config.spawningProbabilities[i] > 0)
				{
					_colorStates.Add(new ColorState
					{
						color = groupToColorMap[(ColorGroup)i],
						timesUsedInThisSequence = 0,
						probability = _config.spawningProbabilities[i]
					});
				}
			}

			CalculateMaxSpawnNumbers();
		}

		private BubbleColor GetColorFromConfig(HashSet<BubbleColor> colorsToChooseFrom)
		{
			ColorState pickedColorState = GetNextColorState(colorsToChooseFrom);
			pickedColorState.timesUsedInThisSequence++;
			CheckEndOfSequenceAfterSpawn(colorsToChooseFrom);
			return pickedColorState.color;
		}

		/// <summary>
		/// If no allowed color is under its cap, the fallback picks from all of the rule's states.
		/// That pick can be a color outside colorsToChooseFrom or one already at its cap.
		/// </summary>
		private ColorState GetNextColorState(HashSet<BubbleColor> colorsToChooseFrom)
		{
			List<ColorState> availableColors = new List<ColorState>();
			float totalProbabilityValue = 0f;
			foreach (ColorState colorState in _colorStates)
			{
				if (colorsToChooseFrom.Contains(colorState.color)
					&& colorState.probability > 0f
					&& colorState.timesUsedInThisSequence < colorState.maxTimesInSequence)
				{
					availableColors.Add(colorState);
					totalProbabilityValue += colorState.probability;
				}
			}

			ColorState retState;
			if (totalProbabilityValue > 0f)
			{
				retState = ChoseColorFromStateProbabilities(availableColors, totalProbabilityValue);
			}
			else
			{
				retState = ChooseColorFromSet(_colorStates);
			}
			return retState;
		}

		/// <summary>
		/// Roulette selection: with weights 2 and 1 (total 3) and a roll of 2.5, the running sum 2
		/// is below the roll and 3 is not, so the second color is picked. The fallback covers the
		/// case where no color is reached.
		/// </summary>
		private ColorState ChoseColorFromStateProbabilities(List<ColorState> availableColors, float totalProbabilityValue)
		{
			ColorState retState = null;
			float randomValue = Random.value * totalProbabilityValue;
			float curProbability = 0f;
			for (int i = 0; i < availableColors.Count; i++)
			{
				if (availableColors[i].probability > 0f)
				{
					curProbability += availableColors[i].probability;
					if (randomValue <= curProbability)
					{
						retState = availableColors[i];
						break;
					}
				}
			}
			return retState ?? ChooseColorFromSet(availableColors);
		}

		/// <summary>
		/// By default picks a uniformly random state of the whole rule. When the list has entries,
		/// a pick from it replaces that, found again in _colorStates by reference.
		/// </summary>
		private ColorState ChooseColorFromSet(List<ColorState> availableColors)
		{
			ColorState pickedColorState = _colorStates[Random.Range(0, _colorStates.Count)];
			if (availableColors.Count > 0)
			{
				ColorState newState = ListExtensions.Any(availableColors);
				for (int i = 0; i < _colorStates.Count; i++)
				{
					if (_colorStates[i] == newState)
					{
						pickedColorState = _colorStates[i];
						break;
					}
				}
			}
			return pickedColorState;
		}

		/// <summary>
		/// With caps 2 and 1, the picks A, A, B leave no color under its cap, so the counts reset.
		/// A count above its cap can only come from the fallback pick, and it forces a reset too.
		/// </summary>
		private void CheckEndOfSequenceAfterSpawn(HashSet<BubbleColor> colorsToChooseFrom)
		{
			bool hasPossibilityToProgressInThisSequence = false;
			bool hasReachedOverflowingSequence = false;
			for (int i = 0; i < _colorStates.Count; i++)
			{
				if (_colorStates[i].timesUsedInThisSequence < _colorStates[i].maxTimesInSequence
					&& colorsToChooseFrom.Contains(_colorStates[i].color))
				{
					hasPossibilityToProgressInThisSequence = true;
				}
				else if (_colorStates[i].timesUsedInThisSequence > _colorStates[i].maxTimesInSequence)
				{
					hasReachedOverflowingSequence = true;
				}
			}

			if (!hasPossibilityToProgressInThisSequence || hasReachedOverflowingSequence)
			{
				for (int i = 0; i < _colorStates.Count; i++)
				{
					_colorStates[i].timesUsedInThisSequence = 0;
				}
			}
		}

		/// <summary>
		/// Probabilities 0.6 and 0.2 give caps 3 and 1, so a full sequence holds three of the first
		/// color per one of the second.
		/// </summary>
		private void CalculateMaxSpawnNumbers()
		{
			ColorState lowestProbabilityState = null;
			foreach (ColorState currentState in _colorStates)
			{
				if (lowestProbabilityState == null
					|| currentState.probability < lowestProbabilityState.probability)
				{
					lowestProbabilityState = currentState;
				}
			}

			if (lowestProbabilityState != null)
			{
				foreach (ColorState currentState in _colorStates)
				{
					currentState.maxTimesInSequence = Mathf.RoundToInt(currentState.probability / lowestProbabilityState.probability);
				}
			}
		}

		/// <summary>
		/// A class, not a struct, so the counts changed through list entries stay in the shared
		/// state objects.
		/// </summary>
		protected class ColorState
		{
			public BubbleColor color;
			public int timesUsedInThisSequence;
			public int maxTimesInSequence;
			public float probability;
		}

	}
}
