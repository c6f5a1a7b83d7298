/*
 * Runs the city opening as one coroutine, with optional gameplay results passed through every
 * step. The scene roots loaded additively are stored in AuxEnginesHolder, where
 * ApplyResultsRoutine later uses the resource bar engine. The flag returned by
 * HideRecentUnlockCommand is carried into ApplyResultsRoutine to decide whether a node is
 * revealed. The tutorials command's DidShowTutorial flag decides whether PromptsRoutine and
 * AutoOpenNextLevelCommand run at all.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Opens the city, from the launch (no results) or from a level's results. Order: model, aux
    /// scenes, background and map, loading screen hidden, the level's rewards counted in, the next
    /// level revealed, the daily challenge, the node tutorials, and only without a tutorial the
    /// next level's dialog.
    /// </summary>
    public class CityStartupCommand : BaseAsyncCommand
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public CityModel _cityModel { private get; set; }
        [Inject] public ICityEngine _cityEngine { private get; set; }
        [Inject] public AuxEnginesHolder _auxEnginesHolder { private get; set; }
        [Inject] public ApplicationSignals _applicationSignals { private get; set; }
        [Inject] public UserDataModel _userDataModel { private get; set; }
        [Inject] public ConfigService _configService { private get; set; }

        /// <summary>
        /// Callers yield on the returned Coroutine to wait until the city has fully opened. Pass
        /// null for a launch that follows no level.
        /// </summary>
        public Coroutine ExecuteAsync(GameplayResultsParameters gameplayResultsParameters)
        {
            return StartCoroutine(Run(gameplayResultsParameters));
        }

        private IEnumerator Run(GameplayResultsParameters results)
        {
            // These commands run synchronously and finish before any scene loads. The visuals
            // loaded later read _cityModel.
            _commandFactory.Get<LoadCityConfigAndSetupMetagameCommand>().Execute();
            _commandFactory.Get<RefreshDailyChallengeModelCommand>().Execute();

            // Each aux scene is awaited before its root is stored. The resource bar must be in
            // place before ApplyResultsRoutine counts rewards into it.
            var loadResourceBarCommand = _commandFactory.Get<LoadSceneAdditiveCommand<ResourceBarRoot>>();
            yield return loadResourceBarCommand.ExecuteAsync();
            _auxEnginesHolder.resourceBarEngine = loadResourceBarCommand.LoadedSceneRoot;
            var loadFlyingIconsCommand = _commandFactory.Get<LoadSceneAdditiveCommand<FlyingIconOverlayRoot>>();
            yield return loadFlyingIconsCommand.ExecuteAsync();
            _auxEnginesHolder.flyingIconOverlayEngine = loadFlyingIconsCommand.LoadedSceneRoot;

            yield return _commandFactory.Get<LoadCityBackgroundCommand>().ExecuteAsync();
            _cityEngine.LoadVisuals(_cityModel);
            // Runs before the loading screen is hidden, so the map first appears without the
            // recent unlock. The returned flag lets ApplyResultsRoutine reveal that node
            // afterwards.
            bool isUnlockHidden = _commandFactory.Get<HideRecentUnlockCommand>().Execute(results);

            yield return _commandFactory.Get<HideLoadingScreenCommand>().ExecuteAsync();
            // Dispatched right after the loading screen is hidden, with the context name passed as
            // a string.
            _applicationSignals.contextFinishedLoading.Dispatch("City");
            _commandFactory.Get<UnlockCityAchievementsCommand>().Execute();
            _commandFactory.Get<UnlockCityBuildingsAchievementsCommand>().Execute();
            _commandFactory.Get<UnlockResourceAchievementsCommand>().Execute();
            // Sign-in is tried only when the Level of the highest tier path reached is at or above
            // socialLoginOnlyAfterLevel. For example, with a threshold of 5, a player at level 4
            // skips it and a player at level 5 triggers it. The command is not yielded on.
            if (_userDataModel.progress.GetMaxTierPath().Level >= _configService.GetConfig<GeneralConfig>().socialLoginOnlyAfterLevel)
            {
                _commandFactory.Get<TryIdentityFirstLoginOrSilentResignInCommand>().Execute();
            }

            // Null results mean a launch from startup, so there is no rewards count-up and no
            // reveal.
            if (results != null)
            {
                yield return StartCoroutine(ApplyResultsRoutine(results, isUnlockHidden));
            }

            yield return _commandFactory.Get<DailyChallengeHandleIfCompleteCommand>().ExecuteAsync();

            TryShowingCityTutorialsCommand tutorialsCommand = _commandFactory.Get<TryShowingCityTutorialsCommand>();
            yield return tutorialsCommand.ExecuteAsync();
            // If any tutorial was shown, both the prompts and the automatic opening of the next
            // level's dialog are skipped.
            if (!tutorialsCommand.DidShowTutorial)
            {
                yield return StartCoroutine(PromptsRoutine());
                // On launch, results is null here and is passed on unchanged.
                yield return _commandFactory.Get<AutoOpenNextLevelCommand>().ExecuteAsync(results);
            }
        }

        /// <summary>
        /// After a restart from the error overlay, the update prompt; then the rating prompt when
        /// its conditions hold.
        /// </summary>
        private IEnumerator PromptsRoutine()
        {
            if (LocalHistory.Instance.isInSafeModeAfterError)
            {
                // The flag is cleared and saved before the update check, so one error restart
                // leads to one check.
                LocalHistory.Instance.isInSafeModeAfterError = false;
                LocalHistory.Save();
                yield return _commandFactory.Get<CheckSoftUpdateCommand>().ExecuteAsync();
            }

            // The conditions combine the rateMe config, local history and saved progress. When
            // they fail, the reason is logged as a breadcrumb and no dialog is shown.
            var rateMeConditions = new RateMeConditionsCalculator(_configService.GetConfig<GeneralConfig>().rateMe, LocalHistory.Instance, _userDataModel.progress);
            if (rateMeConditions.AreConditionsSatisfied)
            {
                yield return _commandFactory.Get<ShowRateMeDialogCommand>().ExecuteAsync();
            }
            else
            {
                SBDebug.AddBreadcrumb("No rate me: " + rateMeConditions.FailureString);
            }
        }

        /// <summary>
        /// A won level's one-time coins, gathered resources and daily item are already saved; they
        /// are counted into the resource bar, then a level the win unlocked is revealed.
        /// </summary>
        private IEnumerator ApplyResultsRoutine(GameplayResultsParameters results, bool isUnlockHidden)
        {
            if (results.isObjectiveComplete)
            {
                // Null one-time rewards count as zero coins. The count-up starts at the screen
                // centre, for example (540, 960) on a 1080x1920 screen.
                int coins = results.oneTimeRewards == null ? 0 : results.oneTimeRewards.coins;
                Vector2 origin = new Vector2(Screen.width / 2f, Screen.height / 2f);
                yield return _auxEnginesHolder.resourceBarEngine.CountUpCoinsResourcesAndDailyChallengeItem(coins, results.gatheredResources, results.dailyChallengeItemCollected, origin);
            }

            // The next node is looked up from the played tier's node, whether or not the objective
            // was completed. It is revealed only if an unlock was hidden at startup and the model
            // reports it unlocked. UpdateCity then refreshes the map in every case.
            NodePath nextNodePath = _cityModel.GetNextLevelNode(results.startParameters.tierPath.nodePath);
            if (isUnlockHidden && _cityModel.IsLevelUnlocked(nextNodePath))
            {
                _cityEngine.PrepNodeForReveal(nextNodePath);
                yield return _cityEngine.PlayRevealNodeAnimation(nextNodePath);
            }
            _cityEngine.UpdateCity(_cityModel);
        }
    }
}
