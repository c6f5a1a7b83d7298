/*
 * Shows one tutorial popup while gameplay is paused. It adds a Tutorial pause state and shows the
 * popup dialog set up for the given type. It waits for the dialog's routine, removes the pause,
 * then records a funnel step if the type has one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class TutorialPopupCommand : BaseAsyncCommand
    {
        /// <summary>
        /// Only these eight popup types record a funnel step. Any other type shows its popup but
        /// tracks nothing.
        /// </summary>
        private static Dictionary<TutorialPopupType, FunnelStep> POPUP_TYPE_TO_FUNNEL_STEP =
            new Dictionary<TutorialPopupType, FunnelStep>
            {
                { TutorialPopupType.MatchThree, FunnelStep.level1_got_it_match3 },
                { TutorialPopupType.GoldenHinge, FunnelStep.level1_got_it_collect_keys },
                { TutorialPopupType.Hinge, FunnelStep.level2_got_it_screw_info },
                { TutorialPopupType.ChainReaction, FunnelStep.level2_got_it_chain_reaction },
                { TutorialPopupType.BubbleBounce, FunnelStep.level3_got_it_bounce_walls },
                { TutorialPopupType.ObjectiveBalloonBlock, FunnelStep.level5_got_it_help_balloon },
                { TutorialPopupType.ObjectiveBalloonBounce, FunnelStep.level5_got_it_hit_balloon },
                { TutorialPopupType.RemoveHingeBoost, FunnelStep.level8_got_it_use_magnet }
            };
        
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }

        public Coroutine ExecuteAsync(TutorialPopupType popupType)
        {
            return StartCoroutine(Run(popupType));
        }

        private IEnumerator Run(TutorialPopupType popupType)
        {
            // The pause is added and removed with the same reason, after the dialog routine ends.
            // Any other pause reasons are left as they were.
            _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.Tutorial);
            yield return _commandFactory.Get<ShowModalDialogCommand<GameplayTutorialPopupRoot>>().ExecuteAsync(root => root.SetupForPopupType(popupType));
            _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.Tutorial);
            TrackFunnel(popupType);
        }

        private void TrackFunnel(TutorialPopupType popupType)
        {
            if (POPUP_TYPE_TO_FUNNEL_STEP.ContainsKey(popupType))
            {
                FunnelStep step = POPUP_TYPE_TO_FUNNEL_STEP[popupType];
                _commandFactory.Get<TrackFunnelCommand>().Execute(step);
            }
        }
    }
}
