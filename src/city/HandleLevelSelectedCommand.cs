/*
 * Runs the start-level dialog for a chosen level node. It focuses the city view on the node, fills
 * the dialog with tier, objective, builder and reward data, and then acts on the player's choice.
 * Run loops as long as the dialog asks to slide to a neighbouring level, and it works out the
 * unlocked next and previous levels on each pass. Start builds gameplay parameters and tries to
 * spend a life. It then either dispatches the load-gameplay signal or restarts Run without sound.
 * Run and ShowStartLevelDialogRoutine share the current and neighbour paths, the appearance mode
 * and the loop flag through fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.city
{
    public class HandleLevelSelectedCommand : BaseAsyncCommand
    {
        /// <summary>
        /// Keys use the NodePath string form; a step is sent when the dialog opens at tier 1 for
        /// one of these nodes.
        /// </summary>
        private static readonly Dictionary<string, FunnelStep> NODE_PATH_TO_FUNNEL_STEP_SELECTED =
            new Dictionary<string, FunnelStep>
            {
                { "001-001-001", FunnelStep.level1_tapped_level },
                { "001-001-002", FunnelStep.level2_tapped },
                { "001-001-003", FunnelStep.level3_tapped },
            };

        /// <summary>
        /// Keys use the TierPath string form, a node path plus tier; a step is sent when Start is
        /// tapped for one of these tiers.
        /// </summary>
        private static readonly Dictionary<string, FunnelStep> TIER_PATH_TO_FUNNEL_STEP_TAP_PLAY =
            new Dictionary<string, FunnelStep>
            {
                { "001-001-001-1", FunnelStep.level1_tapped_play },
                { "001-001-002-1", FunnelStep.level2_tapped_play },
                { "001-001-003-1", FunnelStep.level3_tapped_play },
                { "001-001-004-1", FunnelStep.level4_tapped_play },
                { "001-001-005-1", FunnelStep.level5_tapped_play },
                { "001-001-006-1", FunnelStep.level6_tapped_play },
                { "001-001-007-1", FunnelStep.level7_tapped_play },
                { "001-001-008-1", FunnelStep.level8_tapped_play },
                { "001-001-009-1", FunnelStep.level9_tapped_play },
                { "001-001-010-1", FunnelStep.level10_tapped_play },
                { "001-001-011-1", FunnelStep.level11_tapped_play },
                { "001-001-012-1", FunnelStep.level12_tapped_play },
            };

        [Inject] public CityModel                   _cityModel       { private get; set; }
        [Inject] public CommandFactory              _commandFactory  { private get; set; }
        [Inject] public ConfigService               _configService   {  private get; set; }
        [Inject] public UserDataModel               _userDataModel   { private get; set; }
        [Inject] public ApplicationSignals          _applicationSignals { private get; set; }
        [Inject] public ICityEngine                 _cityEngine { private get; set; }

        /// <summary>
        /// The node the dialog is showing; a slide action replaces it before the next loop pass.
        /// </summary>
        private NodePath _currentNodePath;
        /// <summary>
        /// Neighbour paths are a default NodePath when there is no neighbour or it is locked, which
        /// makes the dialog's hasNextLevel or hasPreviousLevel false.
        /// </summary>
        private NodePath _nextNodePath;
        private NodePath _previousNodePath;
        private LevelNodeConfig _currentLevelNodeConfig;
        /// <summary>
        /// Set by a slide action inside the dialog routine and read by Run's loop to decide whether
        /// to show the dialog again.
        /// </summary>
        private bool _isNewNodeSelected;
        /// <summary>
        /// Left at its default for the first dialog and only changed by slide actions, so a retry
        /// after a failed life spend keeps the last slide direction.
        /// </summary>
        private CityStartLevelDialogRoot.AppearanceMode _appearanceMode;
        private StartLevelDialogHighlightData _highlightData;
        private ShowMeButtonFlowTrackingData _showMeButtonFlowTrackingData;

        public HandleLevelSelectedCommand()
        {
        }

        /// <summary>
        /// Stores the arguments in fields before starting Run, because the routines read them from
        /// there and not from parameters.
        /// </summary>
        public Coroutine ExecuteAsync(NodePath nodePath, [Optional] StartLevelDialogHighlightData highlightData, ShowMeButtonFlowTrackingData showMeButtonFlowTrackingData = null)
        {
            SBDebug.AddBreadcrumb("HandleLevelSelected " + nodePath);
            _highlightData = highlightData;
            _currentNodePath = nodePath;
            _showMeButtonFlowTrackingData = showMeButtonFlowTrackingData;
            return StartCoroutine(Run());
        }

        IEnumerator Run(bool playWithSound = true)
        {
            // Set true only so the loop body runs at least once.
            _isNewNodeSelected = true;
            while (_isNewNodeSelected)
            {
                // Cleared at the start of each pass; unless a slide action sets it again, the loop
                // ends after this dialog.
                _isNewNodeSelected = false;

                NodePath nextNodePath = _cityModel.GetNextLevelNode(_currentNodePath);
                // A neighbour is kept only if it exists and is unlocked.
                if (nextNodePath.IsValid() && _cityModel.IsLevelUnlocked(nextNodePath))
                {
                    _nextNodePath = nextNodePath;
                }
                else
                {
                    _nextNodePath = new NodePath();
                }

                NodePath previousNodePath = _cityModel.GetPreviousLevelNode(_currentNodePath);
                if (previousNodePath.IsValid() && _cityModel.IsLevelUnlocked(previousNodePath))
                {
                    _previousNodePath = previousNodePath;
                }
                else
                {
                    _previousNodePath = new NodePath();
                }

                CityConfig cityConfig = _cityModel.cityConfig;
                _currentLevelNodeConfig = cityConfig.GetLevelNodeConfig(_currentNodePath);
                // A node with no level config shows no dialog, and since nothing sets the flag the
                // loop ends quietly.
                if (_currentLevelNodeConfig != null)
                {
                    _cityEngine.FocusOnLevelNode(_currentNodePath, 0.3f);
                    // Waits for the whole dialog flow, including any life spend, before checking
                    // the loop flag.
                    yield return _coroutineRunner.StartRoutine(ShowStartLevelDialogRoutine(playWithSound));
                }
            }
        }

        IEnumerator ShowStartLevelDialogRoutine(bool playWithSound)
        {
            // A retry after a failed life spend passes false, so the click sound is not played
            // again.
            if (playWithSound)
            {
                (_commandFactory.Get<PlaySoundCommand>()).Execute(Sounds.UI.SMALL_BUTTON_CLICK);
            }
            CityConfig cityConfig = _cityModel.cityConfig;
            CityStartLevelDialogRoot.Data dialogData = new CityStartLevelDialogRoot.Data();
            dialogData.nodePath = _currentNodePath;
            dialogData.objective = cityConfig.GetFirstTierObjective(_currentNodePath);
            int currentTier = _cityModel.GetCurrentTier(_currentNodePath);
            dialogData.currentTier = currentTier;
            dialogData.areAllTiersBeaten = _cityModel.GetIfAllTiersAreBeaten(_currentNodePath);
            dialogData.buildersPresence = new Dictionary<int, BuilderTierConfig>();
            dialogData.appearanceMode = _appearanceMode;
            dialogData.hasNextLevel = _nextNodePath.IsValid();
            dialogData.hasPreviousLevel = _previousNodePath.IsValid();
            dialogData.highlightData = _highlightData;
            // buildersPresence is keyed by the 1-based tier number. Tiers with no builder, or a
            // None builder, are left out. For example, builders at list indices 0 and 2 give keys
            // 1 and 3.
            for (int tier = 1; tier <= _currentLevelNodeConfig.tiers.Count; tier++)
            {
                BuilderTierConfig builder = _currentLevelNodeConfig.tiers[tier - 1].builder;
                if (builder != null && builder.type != BuildingType.None)
                {
                    dialogData.buildersPresence[tier] = builder;
                }
            }
            // Takes the first N rewards, one per tier; GetRange throws if the config has fewer
            // rewards than the node has tiers.
            dialogData.oneTimeRewards = (_configService.GetConfig<BalancingGeneralConfig>()).GetAllRewards().GetRange(0, _currentLevelNodeConfig.tiers.Count);
            var resourceRewardTypes = _cityModel.GetResourceRewards(new TierPath(_currentNodePath, currentTier));
            dialogData.resourceRewardTypes = resourceRewardTypes;
            // currentTier is 1-based, so tier 1 reads list index 0.
            dialogData.CI_levelToLaunchName = _currentLevelNodeConfig.tiers[dialogData.currentTier - 1].levelDefinitionName;

            // Selection is tracked only when the dialog opens at the first tier.
            if (dialogData.currentTier == 1)
            {
                TrackFunnelLevelSelected(_currentNodePath);
            }

            CityStartLevelDialogRoot.UserAction dialogUserAction;
            // Both dialog variants take the same data and return the same action type; only the
            // dialog root differs.
            if ((_userDataModel.progress).IsFeatureUnlocked(UnlockableFeatures.TIERS))
            {
                ShowModalDialogCommand<CityStartLevelDialogRoot, CityStartLevelDialogRoot.UserAction> dialogCommand =
                   _commandFactory.Get<ShowModalDialogCommand<CityStartLevelDialogRoot, CityStartLevelDialogRoot.UserAction>
                   >();
                yield return dialogCommand.ExecuteAsync(root =>
                {
                    root.Configure(dialogData);
                });

                dialogUserAction = dialogCommand.UserAction;
            }
            else
            {
                ShowModalDialogCommand<CityStartLevelDialogNoTiersRoot, CityStartLevelDialogRoot.UserAction>
                    dialogCommand =
                        _commandFactory.Get<ShowModalDialogCommand<CityStartLevelDialogNoTiersRoot,
                            CityStartLevelDialogRoot.UserAction>>();
                yield return dialogCommand.ExecuteAsync(root => { root.Configure(dialogData); });

                dialogUserAction = dialogCommand.UserAction;
            }

            if (dialogUserAction == CityStartLevelDialogRoot.UserAction.Start)
            {
                TierPath tierPath = new TierPath(_currentNodePath, dialogData.currentTier);

                // Without the tiers feature the player always starts tier 1, whatever currentTier
                // says.
                if ((_userDataModel.progress).IsFeatureUnlocked(UnlockableFeatures.TIERS) == false)
                {
                    tierPath.tier = 1;
                }

                // Tracked before the life spend, so a tap is counted even if the spend fails.
                TrackFunnelTapPlay(tierPath);

                GameplayStartParameters gameplayParameters = _commandFactory.Get<CreateGameplayParametersCommand>().Execute(tierPath, _showMeButtonFlowTrackingData);
                TrySpendingLifeCommand trySpendingLifeCommand = _commandFactory.Get<TrySpendingLifeCommand>();
                yield return trySpendingLifeCommand.ExecuteAsync(gameplayParameters, false, "start_level");

                // Only a successful life spend starts gameplay.
                if (trySpendingLifeCommand.WasSuccessful)
                {
                    (_applicationSignals.loadGameplaySignal).Dispatch(gameplayParameters);
                }
                else
                {
                    // Starts a new Run for the same node without sound, so the dialog appears
                    // again; this routine then ends, and the old loop stops because the flag is
                    // false.
                    StartCoroutine(Run(false));
                }

            }
            else if (dialogUserAction == CityStartLevelDialogRoot.UserAction.SlideToNext)
            {
                // Moves to the stored next neighbour and sets the flag, so Run's loop recomputes
                // neighbours and shows the dialog again.
                _currentNodePath = _nextNodePath;
                _isNewNodeSelected = true;
                _appearanceMode = CityStartLevelDialogRoot.AppearanceMode.SlideInFromRight;
            }
            else if (dialogUserAction == CityStartLevelDialogRoot.UserAction.SlideToPrevious)
            {
                // Same as the next case, for the previous neighbour, sliding in from the left.
                _currentNodePath = _previousNodePath;
                _isNewNodeSelected = true;
                _appearanceMode = CityStartLevelDialogRoot.AppearanceMode.SlideInFromLeft;
            }
         }

        private void TrackFunnelLevelSelected(NodePath nodePath)
        {
            // Looks up by string, so the path must format exactly like the table keys.
            string nodePathString = nodePath.ToString();
            if (NODE_PATH_TO_FUNNEL_STEP_SELECTED.ContainsKey(nodePathString))
            {
                FunnelStep funnelStep = NODE_PATH_TO_FUNNEL_STEP_SELECTED[nodePathString];
                _commandFactory.Get<TrackFunnelCommand>().Execute(funnelStep);
            }
        }

        private void TrackFunnelTapPlay(TierPath tierPath)
        {
            string tierPathString = tierPath.ToString();
            if (TIER_PATH_TO_FUNNEL_STEP_TAP_PLAY.ContainsKey(tierPathString))
            {
                FunnelStep funnelStep = TIER_PATH_TO_FUNNEL_STEP_TAP_PLAY[tierPathString];
                _commandFactory.Get<TrackFunnelCommand>().Execute(funnelStep);
            }
        }
    }
}
