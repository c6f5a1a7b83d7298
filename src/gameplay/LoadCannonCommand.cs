using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Fills the cannon's queue from its current rule and loads the bubbles into the cannon.
    /// </summary>
    public class LoadCannonCommand : BaseNoAllocCommand
    {
        private const int QUEUE_LENGTH = 2;

        [Inject] public CannonModel _cannonModel { private get; set; }
        [Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
        [Inject] public ICannonEngine _cannonEngine { private get; set; }

        /// <summary>
        /// Queues no more bubbles than there are shots left; each new colour comes from the
        /// current rule, limited to the colours completely on screen when there are any.
        /// </summary>
        public void Execute()
        {
            while (_cannonModel.queue.Count < QUEUE_LENGTH && _cannonModel.queue.Count < _cannonModel.shotsLeft)
            {
                _cannonModel.queue.Add(new CannonBubbleData
                {
                    color = _cannonModel.CurrentCannonRule.GetNextColor(_gameplayStateModel.completelyOnScreenColors)
                });
            }
            _cannonEngine.Load(_cannonModel.CurrentBubble, _cannonModel.NextBubble);
            _cannonEngine.SetShotsLeftDisplay(_cannonModel.shotsLeft);
        }
    }
}
