using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Grants the rewards a level tier gives on its first win. Without rewards (not a first win)
    /// nothing changes.
    /// </summary>
    public class AwardOneTimeLevelRewardsCommand : BaseCommand
    {
        [Inject] public UserDataModel _userDataModel { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }

        public void Execute(LevelTierRewards rewards)
        {
            if (rewards == null || rewards.coins == 0)
            {
                return;
            }
            _userDataModel.ModifyInventory(new CoinsTransaction(rewards.coins));
            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }
    }
}
