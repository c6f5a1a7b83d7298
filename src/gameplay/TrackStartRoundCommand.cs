/*
 * Records the round start in local history and saves it, then reports it to the tracking service,
 * using the level model's gameplay parameters for both.
 */
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
    public class TrackStartRoundCommand : BaseNoAllocCommand
    {
        [Inject]
        public ITrackingService _trackingService { private get; set; }

        [Inject]
        public LevelModel _levelModel { private get; set; }

        public void Execute()
        {
            GameplayStartParameters parameters = _levelModel.gameplayParameters;
            // The last played level is stored as the formatted id of the tier path, and the
            // session's round count rises by one before the save.
            LocalHistory.Instance.lastPlayedLevelId = parameters.tierPath.ToFormattedId();
            LocalHistory.Instance.roundsInCurrentSession++;
            LocalHistory.Save();
            _trackingService.TrackStartOfRound(parameters.tierPath, parameters.levelName);
        }
    }
}
