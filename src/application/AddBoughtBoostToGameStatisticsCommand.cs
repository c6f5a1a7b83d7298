/*
 * Records a boost purchase in the shared game statistics: the bought amount goes into the boost
 * statistics and the coin price is added to the coins-spent total.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
    public class AddBoughtBoostToGameStatisticsCommand : BaseCommand
    {
        [Inject]
        public GameStatisticsModel _gameStatisticsModel { private get; set; }
        
        public void Execute(BoostType boostType, int amount, int priceInCoins)
        {
            _gameStatisticsModel.statistics.boostStatistics.AddBoughtBoost(boostType, amount);
            _gameStatisticsModel.statistics.coinsStatistics.coinsSpent += priceInCoins;
        }
    }
}
