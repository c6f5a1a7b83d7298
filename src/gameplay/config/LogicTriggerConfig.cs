/*
 * Serializable trigger record: an id and a LogicTriggerType, LevelStart by default.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class LogicTriggerConfig
    {
        public int id;
        public LogicTriggerType triggerType;
    }
}
