using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Reads the wiring between the logic blocks of a level, which the blocks use when set up.
    /// </summary>
    public class LogicLineDeserializer
    {
        public List<LogicLine> LogicLines { get; private set; }

        public LogicLineDeserializer(LevelConfig levelConfig)
        {
            throw new NotImplementedException("J25");
        }
    }
}
