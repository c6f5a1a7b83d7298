/*
 * Swaps the model first, then gives the engine the bubbles in their new places.
 */
using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Swaps the loaded and the queued cannon bubbles.
    /// </summary>
    public class SwapCannonBubblesCommand : BaseNoAllocCommand
    {
        [Inject] public CannonModel _cannonModel { private get; set; }
        [Inject] public ICannonEngine _cannonEngine { private get; set; }

        public void Execute()
        {
            // Without a queued bubble there is nothing to swap, and neither the model nor the view
            // is touched.
            if (_cannonModel.NextBubble != null)
            {
                _cannonModel.SwapIfPossible();
                _cannonEngine.Swap(_cannonModel.CurrentBubble, _cannonModel.NextBubble);
            }
        }
    }
}
