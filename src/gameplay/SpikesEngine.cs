using System;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Places the spikes of a level.
    /// </summary>
    public class SpikesEngine : BaseEngine, ISpikesEngine
    {
        public struct CreateSpikesVO
        {
            public SpikesConfig config;
            public SpikesData data;

            public CreateSpikesVO(SpikesConfig config, SpikesData data)
            {
                this.config = config;
                this.data = data;
            }
        }

        public void CreateSpikes(CreateSpikesVO spikes)
        {
            throw new NotImplementedException("J25");
        }
    }
}
