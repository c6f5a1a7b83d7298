using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Adds the bought bubbles to the cannon's queue and to the shots left.
    /// </summary>
    public class EnqueueExtraShotsCommand : BaseNoAllocCommand
    {
        [Inject] public CannonModel _cannonModel { private get; set; }
        [Inject] public ICannonEngine _cannonEngine { private get; set; }

        /// <summary>
        /// The bought bubbles come after any still queued, in package order.
        /// </summary>
        public void Execute(List<CannonBubbleData> bubbles)
        {
            _cannonModel.queue.AddRange(bubbles);
            _cannonModel.shotsLeft += bubbles.Count;
            _cannonModel.extraShotsBought += bubbles.Count;
            _cannonEngine.Load(_cannonModel.CurrentBubble, _cannonModel.NextBubble);
            _cannonEngine.SetShotsLeftDisplay(_cannonModel.shotsLeft);
        }
    }
}
