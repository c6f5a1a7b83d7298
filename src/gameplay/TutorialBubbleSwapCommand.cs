/*
 * Teaches swapping the cannon bubbles. It highlights a square around both swap areas and opens the
 * swap dialog without waiting for it. It waits until the highlight command finishes, which is the
 * player's tap. Then it dismisses the dialog, swaps the bubbles and records the funnel step.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class TutorialBubbleSwapCommand : AsyncCommand
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public ICannonEngine _cannonEngine { private get; set; }
        [Inject] public IGameplayCameraEngine _gameplayCameraEngine { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        protected override IEnumerator Run()
        {
            Rect screenRect = CalculateHighlightRect();

            var highlightData = new HighlightAreaRoot.Data()
                .SetupHighlightArea(screenRect, 1f, HighlightShape.Circle)
                .SetupHand(new Vector2(0.35f, 0.4f));
            Coroutine highlightRoutineWaitingForTap = _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

            // Not yielded on, so the dialog shows alongside the highlight. The dialog is closed by
            // the Dismiss call below rather than by the player.
            _commandFactory.Get<ShowModalDialogCommand<GameplayTutorialBubbleSwapRoot>>().ExecuteAsync();
            yield return highlightRoutineWaitingForTap;

            SceneRoot.GetInstance<GameplayTutorialBubbleSwapRoot>().Dismiss();
            // The swap runs only after the tap, so the tutorial itself performs the swap the
            // player tapped for.
            _gameplayNoAllocCommands.SwapCannonBubblesCommand.Execute();
            
            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.level3_tapped_swap);
        }

        /// <summary>
        /// Builds a square centred between the two swap circles. Its half-size is half the distance
        /// between the centres plus the larger radius. For example, centres (0,0) and (2,0) with
        /// radii 0.5 and 0.7 give a midpoint of (1,0) and a half-size of 1.7. That square runs from
        /// (-0.7,-1.7) to (2.7,1.7) before projection.
        /// </summary>
        private Rect CalculateHighlightRect()
        {
            BubblesSwapArea.Data swapArea = _cannonEngine.GetSwapAreaData();
            Camera gameplayCamera = _gameplayCameraEngine.GetCamera();
            
            float largerRadius = Mathf.Max(swapArea.queuedBubbleSwapAreaRadius, swapArea.loadedBubbleSwapAreaRadius);
            var areaCenterMidpoint = (swapArea.queuedBubbleSwapAreaCenter + swapArea.loadedBubbleSwapAreaCenter) / 2;
            float largerNeccessaryRadius = (areaCenterMidpoint - swapArea.queuedBubbleSwapAreaCenter).magnitude + largerRadius;
            var corner1InWorld = areaCenterMidpoint - largerNeccessaryRadius * Vector3.one; // Rect started in its bottom left corner.
            var corner2InWorld = areaCenterMidpoint + largerNeccessaryRadius * Vector3.one;
            var corner1OnScreen = gameplayCamera.WorldToScreenPoint(corner1InWorld);
            var corner2OnScreen = gameplayCamera.WorldToScreenPoint(corner2InWorld);

            // Width and height are the screen-space difference of the two projected corners. The z
            // values are dropped when the points become Vector2.
            var screenRect = new Rect(corner1OnScreen, corner2OnScreen - corner1OnScreen);
            return screenRect;
        }
    }
}
