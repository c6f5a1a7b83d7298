/*
 * Applies each queued server command to the user data in list order, then clears the bucket,
 * writes the now empty list to the local bucket file and saves the user data. Because the cleared
 * list is written to the same file that the loading command reads first, applied commands are not
 * read back on the next load.
 */
using System;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Applies the commands of the command bucket to the user data and empties it.
    /// </summary>
    public class ConsumeCommandBucketCommand : BaseCommand
    {
        [Inject]
        public CommandBucketModel _commandBucketModel { private get; set; }

        [Inject]
        public LocalCommandBucketService _localCommandBucketService { private get; set; }

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        public void Execute()
        {
            // An empty bucket returns before anything is written, so neither the bucket file nor
            // the user data is saved.
            if (_commandBucketModel.commands.Count == 0)
            {
                return;
            }
            foreach (SbsCommand command in _commandBucketModel.commands)
            {
                SBDebug.AddBreadcrumb("Applying server command " + command.type);
                Apply(command);
            }
            // An exception from Apply leaves the loop before this line, so the bucket is neither
            // cleared nor written.
            _commandBucketModel.commands.Clear();
            _localCommandBucketService.Save(_commandBucketModel.commands);
            // The user data is saved only after every command in the bucket has been applied.
            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }

        private void Apply(SbsCommand command)
        {
            UserInventory inventory = _userDataModel.inventory;
            UserProgress progress = _userDataModel.progress;
            // A command type without a case here does nothing, yet it is still cleared with the
            // rest.
            switch (command.type)
            {
                case SbsCommandType.AddMessage:
                    UnityEngine.Debug.Log("Server message: " + command.data);
                    break;
                case SbsCommandType.AddCoins:
                    // Coins go through an inventory transaction, while the lives cases below write
                    // the lives model directly.
                    _userDataModel.ModifyInventory(new CoinsTransaction(command.amount));
                    break;
                case SbsCommandType.SetLives:
                    // The count is set as given, with no check against the lives config.
                    inventory.livesModel.lives = command.amount;
                    break;
                case SbsCommandType.AddLives:
                    inventory.livesModel.lives += command.amount;
                    break;
                case SbsCommandType.UnlockLevel:
                    CityProgress cityProgress = progress.GetCurrentCityProgress();
                    // Only a level with no progress entry gets one; a level already in progress
                    // keeps its existing entry.
                    if (!cityProgress.levelsProgress.ContainsKey(command.data))
                    {
                        cityProgress.levelsProgress[command.data] = new LevelProgress(1, 0);
                    }
                    break;
                case SbsCommandType.ResetPlayer:
                    _userDataModel.progress = new UserProgress();
                    // The reset keeps the old lives model, so the lives count, the next refill
                    // time and the extended lives purchase carry over.
                    _userDataModel.inventory = new UserInventory { livesModel = inventory.livesModel };
                    break;
                case SbsCommandType.AddResource:
                    // Enum.Parse throws when the data is not a name in Resource.Type, which stops
                    // the whole Execute.
                    var type = (Resource.Type)Enum.Parse(typeof(Resource.Type), command.data);
                    progress.GetCurrentCityProgress().gatheredResources.AddResource(new Resource(type, command.amount));
                    progress.GetCurrentCityProgress().InvalidateCachedResources();
                    break;
                case SbsCommandType.UnlockExtendedLives:
                    inventory.livesModel.hasBoughtExtendedLives = true;
                    break;
                case SbsCommandType.TriggerRateScreen:
                    LocalHistory.Instance.rateMe.forceTrigger = true;
                    // The rate-screen flag is written to its own file at once, apart from the user
                    // data save.
                    LocalHistory.Save();
                    break;
                case SbsCommandType.SetCitiesUnlocked:
                    progress.worldProgress.citiesUnlocked = command.amount;
                    break;
            }
        }
    }
}
