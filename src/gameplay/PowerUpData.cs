/*
 * A power-up's type and whether it is inactive or active.
 */
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class PowerUpData
    {
        public PowerUpType type;
        public PowerUpState state;
    }
}
