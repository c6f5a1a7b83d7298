/*
 * Holds one list for each kind of logic block, each starting empty, plus the logic lines. The
 * blocks reach one another through the signals they took at setup, not through these lists.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The level's scripting blocks that other commands reach after BuildLogicCommand made them.
    /// </summary>
    public class LogicModel
    {
        public List<LogicLine> logicLines = new List<LogicLine>();
        public List<GridGroupBlock> gridGroups = new List<GridGroupBlock>();
        public List<LogicNodeBlock> logicNodes = new List<LogicNodeBlock>();
        public List<CannonRuleOverwriteSwitchBlock> cannonRuleOverwriteSwitches = new List<CannonRuleOverwriteSwitchBlock>();
        public List<PowerUpAttractorSwitchBlock> powerUpAttractorSwitches = new List<PowerUpAttractorSwitchBlock>();
        public List<HingeAttractorSwitchBlock> hingeAttractorSwitches = new List<HingeAttractorSwitchBlock>();
        public List<LogicTriggerBlock> triggers = new List<LogicTriggerBlock>();
        /// <summary>
        /// These are polled through CheckForTrigger rather than listening to input signals.
        /// </summary>
        public List<LitFireLogicBlock> litFireLogics = new List<LitFireLogicBlock>();
    }
}
