using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Places the torches and room delimiters of a fire level and shows their lit and open states.
    /// </summary>
    public class FireObjectiveEngine : BaseEngine, IFireObjectiveEngine
    {
        public struct CreateFlammableVO
        {
            public FireObjectiveFlammableData data;
            public TorchConfig config;
        }

        public struct CreateDelimiterVO
        {
            public FireObjectiveDelimiterData data;
            public TorchRoomDelimiterConfig config;
        }

        public void CreateFlammables(List<CreateFlammableVO> flammables)
        {
            throw new NotImplementedException("J24");
        }

        public void CreateDelimiters(List<CreateDelimiterVO> delimiters)
        {
            throw new NotImplementedException("J24");
        }

        public void ChangeFlammableLitStatus(FireObjectiveFlammableData flammable, bool isLit)
        {
            throw new NotImplementedException("J24");
        }

        public void ChangeDelimiterOpenStatus(FireObjectiveDelimiterData delimiter, bool isOpen)
        {
            throw new NotImplementedException("J24");
        }
    }
}
