using System.Collections.Generic;
using Alsanor.Signals;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Reads the wiring between the logic blocks of a level, which the blocks use when set up.
    /// Each block id has one output signal carrying the block's new state; a block listens to the
    /// outputs of the blocks wired into it.
    /// </summary>
    public class LogicLineDeserializer
    {
        public List<LogicLine> LogicLines { get; private set; }

        private readonly Dictionary<int, Signal<bool>> _outputs = new Dictionary<int, Signal<bool>>();

        public LogicLineDeserializer(LevelConfig levelConfig)
        {
            LogicLines = levelConfig.logic.logicLines;
        }

        public Signal<bool> GetOutput(int blockId)
        {
            Signal<bool> output;
            if (!_outputs.TryGetValue(blockId, out output))
            {
                output = new Signal<bool>();
                _outputs[blockId] = output;
            }
            return output;
        }

        public List<Signal<bool>> GetInputs(int blockId)
        {
            return LogicLines.FindAll(line => line.toId == blockId).ConvertAll(line => GetOutput(line.fromId));
        }

        public void ListenToInputs(int blockId, System.Action<bool> listener)
        {
            foreach (Signal<bool> input in GetInputs(blockId))
            {
                input.AddListener(listener);
            }
        }
    }
}
