/*
 * Exposes the fire bomb sub-engine, set on its public field, through a read-only property.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class PowerUpsEngine : BaseEngine, IPowerUpsEngine
    {
        public FireBombSubEngine fireBombSubEngine;

        public FireBombSubEngine FireBombSubEngine
        {
            get { return fireBombSubEngine; }
        }
    }
}
