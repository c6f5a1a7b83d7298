/*
 * Builds one cannon rule from the config and the bubble colour group map. It then listens on the
 * logic line for this block's id. When that input turns on, it stacks the rule on the cannon
 * model; when it turns off, it removes the rule.
 */
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that stacks another cannon rule while it is switched on.
    /// </summary>
    public class CannonRuleOverwriteSwitchBlock
    {
        [Inject] public CannonModel _cannonModel { private get; set; }
        [Inject] public BubbleColorModel _bubbleColorModel { private get; set; }

        private CannonRule _cannonRule;

        public void Setup(CannonRuleOverwriteSwitchConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            _cannonRule = new CannonRule(config.cannonSpawningRule, _bubbleColorModel.groupToColorMap);
            logicLineDeserializer.ListenToInputs(config.id, HandleInput);
        }

        private void HandleInput(bool isOn)
        {
            // Removing first means a repeated on input does not stack the same rule a second time.
            // It also means an off input only takes the rule away.
            _cannonModel.RemoveCannonRule(_cannonRule);
            if (isOn)
            {
                _cannonModel.StackCannonRule(_cannonRule);
            }
        }
    }
}
