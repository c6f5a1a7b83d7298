/*
 * After a level result, opens the next level's start dialog on its own, but only on a first win,
 * only when that next level is valid and unlocked, and only for the first levels of city 1, branch
 * 1.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
	public class AutoOpenNextLevelCommand : BaseAsyncCommand
	{
		public static int MAX_FORWARD_TO_LEVEL = 9;

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public FeatureFlags _featureFlags { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		public Coroutine ExecuteAsync(GameplayResultsParameters results)
		{
			return StartCoroutine(AutoOpenNextLevel(results));
		}

		/// <summary>
		/// A null results object ends the coroutine without doing anything.
		/// </summary>
		private IEnumerator AutoOpenNextLevel (GameplayResultsParameters results)
		{
			if (results != null)
			{
				NodePath nextPath = _cityModel.GetNextLevelNode(results.startParameters.tierPath.nodePath);

				if (results.isFirstWin && nextPath.IsValid() && _cityModel.IsLevelUnlocked(nextPath) && ShouldAutoOpen(nextPath))
				{
					yield return _commandFactory.Get<HandleLevelSelectedCommand>().ExecuteAsync(nextPath, default(StartLevelDialogHighlightData), null);
				}
			}
		}

		bool ShouldAutoOpen(NodePath nextNodePath)
		{
			// With MAX_FORWARD_TO_LEVEL at 9, levels 1 to 9 of that branch qualify and level 10
			// does not.
			return nextNodePath.city == 1 && nextNodePath.branch == 1 && nextNodePath.level <= MAX_FORWARD_TO_LEVEL;
		}
	}
}
