/*
 * Adds one life to the stored inventory unless the lives config reports it full, then restarts the
 * refill timer from the given time and saves the user data.
 */
using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Adds one life, given the current UTC time.
    /// </summary>
    public class AddLiveCommand : BaseCommand
    {
        [Inject] public UserDataModel _userDataModel { private get; set; }
        [Inject] public ConfigService _configService { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }

        public void Execute(DateTime utcNow)
        {
            LivesModel livesModel = _userDataModel.inventory.livesModel;
            LivesConfig livesConfig = _configService.GetConfig<LivesConfig>();
            // When the lives are full, the count and the timer stay as they are and nothing is
            // saved.
            if (livesConfig.IsFull(livesModel))
            {
                return;
            }
            livesModel.lives++;
            // Example: with an interval of 1800 seconds, the next increment falls half an hour
            // after utcNow.
            livesModel.nextIncrementTime = utcNow.AddSeconds(livesConfig.incrementTimeIntervalSeconds);
            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }
    }
}
