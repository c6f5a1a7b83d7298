/*
 * Shows the end-of-level results. It plays a win or loss sound. On a win it opens the results
 * dialog, records a funnel step for the levels in its table, and leaves to the city. On a loss it
 * opens the lost dialog and, depending on the player's choice, leaves to the city or restarts the
 * level. EndState starts it with the compiled results after pausing the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ResultsSequenceCommand : BaseAsyncCommand
    {
        /// <summary>
        /// Lookups use TierPath.ToString() and must match a key exactly; tier paths not listed here
        /// record no funnel step.
        /// </summary>
        private static Dictionary<string, FunnelStep> TIER_PATH_TO_FUNNEL_STEP = new Dictionary<string, FunnelStep>
        {
             {"001-001-001-1", FunnelStep.level1_end_claim},
             {"001-001-002-1", FunnelStep.level2_end_claim},
             {"001-001-003-1", FunnelStep.level3_end_claim},
             {"001-001-004-1", FunnelStep.level4_end_claim},
             {"001-001-005-1", FunnelStep.level5_end_claim},
             {"001-001-006-1", FunnelStep.level6_end_claim},
             {"001-001-007-1", FunnelStep.level7_end_claim},
             {"001-001-008-1", FunnelStep.level8_end_claim},
             {"001-001-009-1", FunnelStep.level9_end_claim},
             {"001-001-010-1", FunnelStep.level10_end_claim},
             {"001-001-011-1", FunnelStep.level11_end_claim},
             {"001-001-012-1", FunnelStep.level12_end_claim}
        };

        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public LevelModel _levelModel { private get; set; }

        public Coroutine ExecuteAsync(GameplayResultsParameters gameplayResultsParameters)
        {
            // Returns the Coroutine so a caller can yield until the dialog has closed and the
            // leave command has been issued.
            return StartCoroutine(Run(gameplayResultsParameters));
        }

        protected IEnumerator Run(GameplayResultsParameters gameplayResultsParameters)
        {
            // play win/lose sound
            string sound = gameplayResultsParameters.isObjectiveComplete
                               ? Sounds.Gameplay.LEVEL_WON
                               : Sounds.Gameplay.LEVEL_LOST;
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(
                new PlaySoundCommand.Data().ConfigureAsSFX(sound, 0.6f));

            // show results dialog
            if (gameplayResultsParameters.isObjectiveComplete)
            {
                ShowModalDialogCommand<GameplayResultsRoot> showGameplayResultsDialogCommand =
                    _commandFactory.Get<ShowModalDialogCommand<GameplayResultsRoot>>();
                // Waits for the dialog to finish before tracking and leaving, so the player sees
                // the results first.
                yield return showGameplayResultsDialogCommand.ExecuteAsync(
                    root =>
                    {
                        root.Configure(gameplayResultsParameters);
                    });

                // The funnel step is read from the tier path on _levelModel, and is recorded
                // before the leave command is issued.
                TrackFunnel();
                _commandFactory.Get<LeaveGameplayCommand>().Execute(
                    LeaveGameplayCommand.Action.GoToCity, gameplayResultsParameters);
            }
            else
            {
                ShowModalDialogCommand<GameplayLostDialogRoot, GameplayLostDialogRoot.UserAction> lostDialogCommand =
                    _commandFactory
                        .Get<ShowModalDialogCommand<GameplayLostDialogRoot, GameplayLostDialogRoot.UserAction>>();

                yield return lostDialogCommand.ExecuteAsync(
                    root =>
                    {
                        root.Configure(gameplayResultsParameters);
                    });
                // The choice is read only after the dialog coroutine has finished.
                GameplayLostDialogRoot.UserAction userAction = lostDialogCommand.UserAction;

                HandleLostDialogUserAction(gameplayResultsParameters, userAction);
            }
        }

        private void HandleLostDialogUserAction(
            GameplayResultsParameters gameplayResultsParameters, GameplayLostDialogRoot.UserAction userAction)
        {
            if (userAction == GameplayLostDialogRoot.UserAction.Quit)
            {
                if (gameplayResultsParameters.isObjectiveComplete)
                {
                    TrackFunnel();
                }

                _commandFactory.Get<LeaveGameplayCommand>().Execute(
                    LeaveGameplayCommand.Action.GoToCity, gameplayResultsParameters);
            }
            else if (userAction == GameplayLostDialogRoot.UserAction.Restart)
            {
                _commandFactory.Get<LeaveGameplayCommand>().Execute(
                    LeaveGameplayCommand.Action.Restart, gameplayResultsParameters);
            }
            else
            {
                // Any action other than Quit or Restart throws, which ends this coroutine without
                // leaving gameplay.
                throw new UnityException("Unknown user action: " + userAction);
            }
        }

        private void TrackFunnel()
        {
            TierPath tierPath = _levelModel.gameplayParameters.tierPath;
            // An invalid tier path records nothing.
            if (tierPath.IsValid())
            {
                string tierPathString = tierPath.ToString();
                if (TIER_PATH_TO_FUNNEL_STEP.ContainsKey(tierPathString))
                {
                    FunnelStep funnelStep = TIER_PATH_TO_FUNNEL_STEP[tierPathString];
                    _commandFactory.Get<TrackFunnelCommand>().Execute(funnelStep);
                }
            }
        }
    }
}
