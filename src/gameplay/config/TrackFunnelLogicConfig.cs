/*
 * Serializable logic record: an id and a FunnelStep value.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class TrackFunnelLogicConfig
    {
        public int id;
        public FunnelStep funnelStep;
    }
}
