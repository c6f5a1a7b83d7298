/*
 * Resets the cannon model's shot counters to the level's shot budget. It then installs the first
 * of the level's cannon spawning rules, which maps color groups to colors through the bubble color
 * model. A level with a null or empty rule array is rejected with an exception.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class BuildCannonCommand : BaseCommand
	{
        #region Dependencies
    
        [Inject] public CannonModel _cannonModel { private get; set; }
        [Inject] public BubbleColorModel _bubbleColorModel { private get; set; }

        #endregion

		public void Execute(LevelConfig levelConfig)
		{
            _cannonModel.numberOfShotsFromLevelConfig = levelConfig.numberOfShots;
            _cannonModel.shotsLeft = levelConfig.numberOfShots;
            _cannonModel.shotsFired = 0;

            if (levelConfig.cannonSpawningRules == null || levelConfig.cannonSpawningRules.Length == 0)
            {
                throw new UnityException("Missing cannon spawning rules in levelConfig");
            }
            // Only index 0 is read here; further spawning rules are not used by this command.
            _cannonModel.StackCannonRule(new CannonRule(levelConfig.cannonSpawningRules[0], _bubbleColorModel.groupToColorMap));
        }

	}
}
