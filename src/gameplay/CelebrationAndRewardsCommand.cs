/*
 * Grants the results of a won level in one synchronous pass. It awards one-time level rewards and
 * gathered resources, marks the daily challenge for the level's node path, adds a life stamped
 * with the current UTC time, and finally saves the level's score as progress. EndState calls it
 * only when the objectives are complete.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class CelebrationAndRewardsCommand : BaseCommand
    {
        [Inject] public CommandFactory _commandFactory  { protected get; set; }

        [Inject] public LevelModel _levelModel { private get; set; }
        [Inject] public ScoreModel _scoreModel { private get; set; }

        public void Execute(GameplayResultsParameters gameplayResultsParameters)
        {
            _commandFactory.Get<AwardOneTimeLevelRewardsCommand>().Execute(gameplayResultsParameters.oneTimeRewards);
            _commandFactory.Get<AwardGatheredResourcesCommand>().Execute(gameplayResultsParameters.gatheredResources);
            _commandFactory.Get<DailyChallengeLevelCompleteCommand>()
                .Execute(gameplayResultsParameters.startParameters.tierPath.nodePath);
            _commandFactory.Get<AddLiveCommand>().Execute(System.DateTime.UtcNow);
            SaveProgress();
        }

        private void SaveProgress()
        {
            int score = _scoreModel.score;
            TierPath tierPath = _levelModel.gameplayParameters.tierPath;
            // Progress is saved only for a valid tier path. With an invalid one, saving is skipped
            // silently, although the rewards above were already granted.
            if (tierPath.IsValid())
            {
                NodePath storyNodePath = tierPath.nodePath;
                // The tier number is used as the level number in LevelProgress, paired with the
                // current score from ScoreModel.
                int levelNumber = tierPath.tier;
                LevelProgress levelProgress = new LevelProgress(levelNumber, score);
                _commandFactory.Get<SetLevelProgressCommand>().Execute(storyNodePath, levelProgress);
            }
        }
    }
}
