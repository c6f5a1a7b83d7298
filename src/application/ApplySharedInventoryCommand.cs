/*
 * Swaps in the inventory shared through the server when one is available, then saves the user data
 * either way.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Applies the inventory shared through the server to the local inventory, then saves.
    /// </summary>
    public class ApplySharedInventoryCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public RemoteUserDataService _remoteUserDataService { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        public void Execute()
        {
            UserInventory sharedInventory = _remoteUserDataService.GetSharedInventory();
            if (sharedInventory != null)
            {
                // The whole inventory object is replaced, not merged, so any local values are
                // dropped.
                _userDataModel.inventory = sharedInventory;
            }
            // The save runs even when nothing was shared.
            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }
    }
}
