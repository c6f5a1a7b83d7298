using Alsanor.Signals;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that reacts to the objective balloon.
    /// </summary>
    public class ObjectiveBalloonTriggerLogicBlock
    {
        [Inject] public IObjectiveBalloonEngine _objectiveBalloonEngine { private get; set; }

        private float _height;
        private Signal<bool> _output;

        /// <summary>
        /// Sends once when the objective balloon first reaches the configured height.
        /// </summary>
        public void Setup(ObjectiveBalloonTriggerConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            _height = config.height;
            _output = logicLineDeserializer.GetOutput(config.id);
            _objectiveBalloonEngine.BalloonReachedNewHeight.AddListener(HandleBalloonReachedNewHeight);
        }

        private void HandleBalloonReachedNewHeight(ObjectiveBalloonData balloon, float height)
        {
            if (height >= _height)
            {
                _objectiveBalloonEngine.BalloonReachedNewHeight.RemoveListener(HandleBalloonReachedNewHeight);
                _output.Dispatch(true);
            }
        }
    }
}
