/*
 * Adds the given coin count to the coins-spent total in the shared game statistics; negative
 * values lower it.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class AddCoinsSpentToGameStatisticsCommand : BaseCommand
    {
        [Inject]
        public GameStatisticsModel _gameStatisticsModel { private get; set; }
        
        public void Execute(int coinsSpent)
        {
            _gameStatisticsModel.statistics.coinsStatistics.coinsSpent += coinsSpent;
        }
    }
}
