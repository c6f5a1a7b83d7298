using System;

namespace alsanor.spiritbubbles.gameplay
{
    public class PlayGridNodesExplosionSoundCommand : BaseNoAllocCommand
    {
        public void Execute(ExplodeGridNodesEffectData effectData)
        {
            throw new NotImplementedException("J23");
        }
    }
}
