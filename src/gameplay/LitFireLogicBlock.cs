/*
 * Setup resolves the flammable ids to their data and takes this block's output signal from the
 * deserializer, so it must run before CheckForTrigger.
 */
using Alsanor.Signals;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that sends a signal once its torches are lit.
    /// </summary>
    public class LitFireLogicBlock
    {
        private List<FireObjectiveFlammableData> _flammables;
        private Signal<bool> _output;
        private bool _isTriggered;

        public void Setup(LitFireLogicConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, FireObjectiveFlammableData> flammables)
        {
            // An id missing from the dictionary throws KeyNotFoundException.
            _flammables = config.flammableRefs.ConvertAll(id => flammables[id]);
            _output = logicLineDeserializer.GetOutput(config.id);
        }

        public void CheckForTrigger()
        {
            // Fires at most once; with no flammable refs, TrueForAll is true and the first check
            // triggers.
            if (!_isTriggered && _flammables.TrueForAll(flammable => flammable.isLit))
            {
                _isTriggered = true;
                _output.Dispatch(true);
            }
        }
    }
}
