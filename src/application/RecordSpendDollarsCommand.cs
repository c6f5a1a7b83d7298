/*
 * Adds a dollar amount to the locally stored spending history, saves it at once, and then runs
 * UpdateDeviceBasedPlayerSpendingCommand after the save.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class RecordSpendDollarsCommand : BaseCommand
    {
        [Inject]
        public CommandFactory _commandFactory { protected get; set; }
        
        public void Execute(float priceAmount)
        {
            LocalHistory.Instance.AddAmountOfDollarsSpent(priceAmount);
            LocalHistory.Save();
            
            _commandFactory.Get<UpdateDeviceBasedPlayerSpendingCommand>().Execute();
        }
    }
}
