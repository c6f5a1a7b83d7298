using System;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Stores the progress of a level in the player's progress of the current city, keeping the
    /// highest tier beaten and the best score, and saves it.
    /// </summary>
    public class SetLevelProgressCommand : BaseCommand
    {
        [Inject] public UserDataModel _userDataModel { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }

        public void Execute(NodePath nodePath, LevelProgress levelProgress)
        {
            CityProgress cityProgress = _userDataModel.progress.GetCurrentCityProgress();
            LevelProgress previous = cityProgress.GetLevelProgress(nodePath);
            if (previous != null)
            {
                levelProgress = new LevelProgress(Math.Max(previous.highestBeatenTier, levelProgress.highestBeatenTier),
                    Math.Max(previous.highscore, levelProgress.highscore));
            }
            cityProgress.levelsProgress[nodePath.ToString()] = levelProgress;
            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }
    }
}
