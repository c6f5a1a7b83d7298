using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Loads the server-granted commands waiting to be applied into CommandBucketModel. Commands
    /// taken from the server are kept locally until applied.
    /// </summary>
    public class LoadCommandBucketCommand : BaseCommand
    {
        [Inject]
        public CommandBucketModel _commandBucketModel { private get; set; }

        [Inject]
        public LocalCommandBucketService _localCommandBucketService { private get; set; }

        [Inject]
        public RemoteCommandBucketService _remoteCommandBucketService { private get; set; }

        public void Execute()
        {
            List<SbsCommand> commands = _localCommandBucketService.Load();
            commands.AddRange(_remoteCommandBucketService.Take());
            _localCommandBucketService.Save(commands);
            _commandBucketModel.commands = commands;
        }
    }
}
