/*
 * Run yields what the overlay engine's objective-complete animation call returns, so the command's
 * run lasts as long as that yield.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ShowObjectiveCompleteAnimationCommand : AsyncCommand
    {
        [Inject] public IScrollingOverlayEffectsEngine _scrollingOverlayEffectsEngine { private get; set; }

        protected override IEnumerator Run()
        {
            yield return _scrollingOverlayEffectsEngine.PlayObjectiveCompleteAnimation();
        }
    }
}
