using System;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Grants the rewards a level tier gives on its first win.
    /// </summary>
    public class AwardOneTimeLevelRewardsCommand : BaseCommand
    {
        public void Execute(LevelTierRewards rewards)
        {
            throw new NotImplementedException("J28");
        }
    }
}
