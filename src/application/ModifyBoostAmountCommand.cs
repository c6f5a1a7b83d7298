/*
 * Changes one boost count in the user's inventory, then persists all user data through
 * SaveUserDataCommand. Setup must be called before Execute, and it returns the command so the two
 * calls can be chained.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Adds a signed amount to one boost of the inventory and saves.
    /// </summary>
    public class ModifyBoostAmountCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        private BoostType _boostType;
        private int _amount;

        public ModifyBoostAmountCommand Setup(BoostType boostType, int amount)
        {
            _boostType = boostType;
            _amount = amount;
            return this;
        }

        public void Execute()
        {
            UserInventory inventory = _userDataModel.inventory;
            // Boosts are keyed by the enum name, and a negative amount subtracts: 3 held plus -1
            // stores 2.
            inventory.boosts[_boostType.ToString()] = inventory.GetBoostAmount(_boostType) + _amount;
            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }
    }
}
