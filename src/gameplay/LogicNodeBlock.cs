using System;
using System.Collections.Generic;
using Alsanor.Signals;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that combines the signals wired into it.
    /// </summary>
    public class LogicNodeBlock
    {
        private bool _requiresAllInputs;
        private bool[] _inputStates;
        private bool _state;
        private Signal<bool> _output;

        /// <summary>
        /// Each input keeps its last state. The node is on when all inputs are on, or any one of
        /// them when requiresAllInputs is off, and it sends its state when that changes.
        /// </summary>
        public void Setup(LogicNodeConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            _requiresAllInputs = config.requiresAllInputs;
            _output = logicLineDeserializer.GetOutput(config.id);
            List<Signal<bool>> inputs = logicLineDeserializer.GetInputs(config.id);
            _inputStates = new bool[inputs.Count];
            for (int i = 0; i < inputs.Count; i++)
            {
                int index = i;
                inputs[i].AddListener(isOn => HandleInput(index, isOn));
            }
        }

        private void HandleInput(int index, bool isOn)
        {
            _inputStates[index] = isOn;
            bool state = _requiresAllInputs ? Array.TrueForAll(_inputStates, s => s) : Array.Exists(_inputStates, s => s);
            if (state != _state)
            {
                _state = state;
                _output.Dispatch(state);
            }
        }
    }
}
