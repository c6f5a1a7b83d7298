/*
 * Removes hinges from the level and runs the gameplay updates that follow. Both Execute overloads
 * use the same bracket. Prepare begins a gameplay state change, and DestroyHinge unlinks each
 * hinge from its bubble, from the level model and from the hinges engine. Complete then marks the
 * gameplay state dirty, reports golden hinges to the objective, drops grid nodes left unhinged and
 * ends the state change. Golden hinges are counted across the whole batch, so the objective and
 * the sound are updated once per call rather than once per hinge.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay {
    public class DestroyHingesCommand : BaseNoAllocCommand
    {

        /// <summary>
        /// Seconds the golden-hinge icon takes to fly from the hinge to the objective target on
        /// screen.
        /// </summary>
        private const float EFFECT_DURATION = 0.6f;

        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        [Inject]
        public LevelModel _levelModel { private get; set; }

        [Inject]
        public IHingesEngine _hingesEngine { private get; set; }

        [Inject]
        public IScrollingOverlayEffectsEngine _scrollingOverlayEffectsEngine { private get; set; }

        [Inject]
        public GameplayStateModel _gameplayStateModel { private get; set; }

        [Inject]
        public AuxEnginesHolder _auxScenesHolder { private get; set; }

        public void Execute(List<HingeData> hinges)
        {
            // An empty list skips the begin and end of the state change entirely; the single-hinge
            // overload has no such guard.
            if (hinges.Count > 0)
            {
                int goldenHingeDestroyedCount = 0;

                Prepare();

                foreach (HingeData hingeData in hinges) {
                    DestroyHinge(hingeData, ref goldenHingeDestroyedCount);
                }

                Complete(goldenHingeDestroyedCount);
            }
        }

        public void Execute(HingeData hinge)
        {
            int goldenHingeDestroyedCount = 0;

            Prepare();

            DestroyHinge(hinge, ref goldenHingeDestroyedCount);

            Complete(goldenHingeDestroyedCount);
        }

        /// <summary>
        /// The golden effect reads the hinge's position through the hinges engine, so it runs while
        /// the hinge still exists there, before Destroy.
        /// </summary>
        private void DestroyHinge(HingeData hingeData, ref int goldenHingeDestroyedCount) {
            if (hingeData.hingeType.IsHingeTypeGolden()) {
                goldenHingeDestroyedCount++;
                PlayGoldenHingeEffect(hingeData);
            }

            _levelModel.hingeDataList.Remove(hingeData);

            // Clears both directions of the bubble-hinge link that was set up when the hinge was
            // built.
            BubbleData bubbleData = hingeData.connectedBubble;
            bubbleData.hinge = null;
            hingeData.connectedBubble = null;

            _hingesEngine.Destroy(hingeData);
        }

        private void PlayGoldenHingeEffect(HingeData hingeData) {
            var flyingIconOverlayEngine = _auxScenesHolder.flyingIconOverlayEngine;
            Sprite effectSprite = _scrollingOverlayEffectsEngine.GetGoldenHingeSprite();
            Vector2 hingePosition = _hingesEngine.GetHingePosition(hingeData);
            Vector2 startScreenPosition = _scrollingOverlayEffectsEngine.WorldToScreenPoint(hingePosition);
            Vector2 endScreenPosition = _scrollingOverlayEffectsEngine.GetObjectiveTargetScreenPosition();
            var animationDuration = EFFECT_DURATION;
            flyingIconOverlayEngine.AnimateFlyingIcon(FlyingIconOverlayRoot.SingleIconAnimationType.RotatingFly, effectSprite, startScreenPosition,
                    endScreenPosition, Quaternion.identity, animationDuration, 0);
        }

        private void Prepare() {
            _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
        }

        private void Complete(int goldenHingeDestroyedCount) {
            _gameplayStateModel.isDirty = true;

            // Example: destroying three hinges, two of them golden, updates the GoldenHinges
            // objective once by 2 and plays a single sound.
            if (goldenHingeDestroyedCount > 0) {
                UpdateGoldenHingeObjective(goldenHingeDestroyedCount);
            }

            // Runs after every hinge in this call has been removed from the level model and
            // unlinked from its bubble.
            _gameplayNoAllocCommands.DropUnhingedGridNodesCommand.Execute();

            _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
        }

        private void UpdateGoldenHingeObjective(int goldenHingeDestroyedCount) {
            _gameplayNoAllocCommands.UpdateObjectiveCommand.Execute(ObjectiveType.GoldenHinges, goldenHingeDestroyedCount);
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.KEY_COLLECTED, true);
        }
    }
}
