/*
 * Reads the level, objectives, cannon, score, statistics and user progress models and fills one
 * GameplayResultsParameters from them. Saved progress for the current city is read only when the
 * tier path is valid. When there is no saved progress, a completed objective always counts as a
 * first win and a new highscore. The daily challenge lookup likewise runs only for a valid tier
 * path.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The results of the level played so far: objective, shots, score, gathered resources and
    /// rewards. A first win of the tier earns its one-time rewards and its builder; a won level
    /// counts the shots from before the celebration's fireworks.
    /// </summary>
    public class CompileGameplayResultsCommand : BaseCommand
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public LevelModel _levelModel { private get; set; }
        [Inject] public ObjectivesModel _objectivesModel { private get; set; }
        [Inject] public CannonModel _cannonModel { private get; set; }
        [Inject] public ScoreModel _scoreModel { private get; set; }
        [Inject] public GameStatisticsModel _gameStatisticsModel { private get; set; }
        [Inject] public UserDataModel _userDataModel { private get; set; }

        public GameplayResultsParameters Execute()
        {
            GameplayStartParameters startParameters = _levelModel.gameplayParameters;
            bool isComplete = _objectivesModel.IsComplete;
            LevelProgress previous = startParameters.tierPath.IsValid()
                ? _userDataModel.progress.GetCurrentCityProgress().GetLevelProgress(startParameters.tierPath.nodePath)
                : null;

            GameplayResultsParameters results = new GameplayResultsParameters();
            results.startParameters = startParameters;
            results.isObjectiveComplete = isComplete;
            // A first win needs the objective complete, plus either no saved progress or a highest
            // beaten tier below this tier. Beating tier 2 after tier 1 counts as a first win;
            // replaying tier 1 does not.
            results.isFirstWin = isComplete && (previous == null || previous.highestBeatenTier < startParameters.tierPath.tier);
            // The score must be strictly above the saved highscore, so a tie is not a new
            // highscore. A failed level never sets one.
            results.isNewHighscore = isComplete && (previous == null || _scoreModel.score > previous.highscore);
            results.score = _scoreModel.score;
            // A goal of zero or less reports 100 instead of dividing by zero. Progress above the
            // goal is capped: 7 of 3 gives 100 rather than 233.
            results.percentComplete = _objectivesModel.goal > 0 ? Mathf.Min(100, 100 * _objectivesModel.progress / _objectivesModel.goal) : 100;
            results.gatheredResources = _gameplayNoAllocCommands.CalculateGatheredResourcesCommand.Execute();
            // One-time rewards and the builder are filled only on a first win; otherwise both
            // fields are null.
            results.oneTimeRewards = results.isFirstWin ? startParameters.potentialOneTimeRewards : null;
            results.collectedBuilder = results.isFirstWin ? startParameters.builderReward : null;
            results.gameStatistics = _gameStatisticsModel.statistics;
            results.cannonResults = new GameplayResultsParameters.CannonResults
            {
                shotsGiven = _cannonModel.numberOfShotsFromLevelConfig,
                shotsFired = isComplete ? _cannonModel.shotsFiredBeforeFireworks : _cannonModel.shotsFired,
                shotsLeft = isComplete ? _cannonModel.shotsLeftBeforeFireworks : _cannonModel.shotsLeft,
                extraShotsBought = _cannonModel.extraShotsBought
            };
            results.objectiveResults = new GameplayResultsParameters.ObjectiveResults
            {
                objectiveType = _objectivesModel.objectiveType,
                progress = _objectivesModel.progress,
                goal = _objectivesModel.goal
            };
            // Without a valid tier path, an empty DailyChallengeItem is used, so wasItemFound
            // comes from its default.
            GameplayResultsParameters.DailyChallengeItem dailyChallengeItem = startParameters.tierPath.IsValid()
                ? _commandFactory.Get<GetIfLevelInDailyChallengeCommand>().Execute(startParameters.tierPath.nodePath)
                : new GameplayResultsParameters.DailyChallengeItem();
            // The item is reported as collected only on a win. The tracking data below records
            // whether the level was in the daily challenge regardless of the result.
            results.dailyChallengeItemCollected = isComplete ? dailyChallengeItem : new GameplayResultsParameters.DailyChallengeItem();
            results.resultIndependentTrackingData = new GameplayResultsParameters.ResultIndependentTrackingData
            {
                hasBuilder = startParameters.builderReward != null,
                isInDailyChallenge = dailyChallengeItem.wasItemFound
            };
            return results;
        }
    }
}
