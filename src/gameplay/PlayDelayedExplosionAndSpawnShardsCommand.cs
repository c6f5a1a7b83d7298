using System;

namespace alsanor.spiritbubbles.gameplay
{
    public class PlayDelayedExplosionAndSpawnShardsCommand : BaseNoAllocCommand
    {
        public void Execute(BubbleData bubble, ExplodeGridNodesEffectData effectData)
        {
            throw new NotImplementedException("J23");
        }
    }
}
