/*
 * Takes its funnel step from config and listens to the logic-line inputs under its config id. On
 * the first input that turns on, it runs TrackFunnelCommand with that step.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that tracks a funnel step when signalled.
    /// </summary>
    public class TrackFunnelLogicBlock
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }

        private FunnelStep _funnelStep;
        private bool _isTracked;

        /// <summary>
        /// Must run before any input arrives, since the step is read only here.
        /// </summary>
        public void Setup(TrackFunnelLogicConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            _funnelStep = config.funnelStep;
            logicLineDeserializer.ListenToInputs(config.id, HandleInput);
        }

        private void HandleInput(bool isOn)
        {
            // _isTracked makes the block fire once in its life. Later on-inputs, and every
            // off-input, do nothing.
            if (isOn && !_isTracked)
            {
                _isTracked = true;
                _commandFactory.Get<TrackFunnelCommand>().Execute(_funnelStep);
            }
        }
    }
}
