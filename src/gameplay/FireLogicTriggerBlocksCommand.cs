using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Fires the level's logic trigger blocks of the given type.
    /// </summary>
    public class FireLogicTriggerBlocksCommand : BaseNoAllocCommand
    {
        [Inject] public LogicModel _logicModel { private get; set; }

        public void Execute(LogicTriggerType triggerType)
        {
            foreach (LogicTriggerBlock trigger in _logicModel.triggers)
            {
                trigger.Fire(triggerType);
            }
        }
    }
}
