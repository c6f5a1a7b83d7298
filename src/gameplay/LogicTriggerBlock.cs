using Alsanor.Signals;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that sends a signal at a moment of the level (start, late start, end of a shot).
    /// </summary>
    public class LogicTriggerBlock
    {
        private LogicTriggerType _triggerType;
        private Signal<bool> _output;

        public void Setup(LogicTriggerConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            _triggerType = config.triggerType;
            _output = logicLineDeserializer.GetOutput(config.id);
        }

        public void Fire(LogicTriggerType triggerType)
        {
            if (triggerType == _triggerType)
            {
                _output.Dispatch(true);
            }
        }
    }
}
