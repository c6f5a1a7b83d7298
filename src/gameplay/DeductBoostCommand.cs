/*
 * Setup stores a boost type and returns the command so the calls can chain. Execute then has
 * ModifyBoostAmountCommand change that type's amount by minus one, so Setup must come first.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Takes one boost of the set type from the inventory.
    /// </summary>
    public class DeductBoostCommand : BaseCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        private BoostType _boostType;

        public DeductBoostCommand Setup(BoostType boostType)
        {
            _boostType = boostType;
            return this;
        }

        public void Execute()
        {
            _commandFactory.Get<ModifyBoostAmountCommand>().Setup(_boostType, -1).Execute();
        }
    }
}
