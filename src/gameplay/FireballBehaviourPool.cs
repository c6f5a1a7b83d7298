/*
 * Pool of reusable fireballs, specialising BehaviourPool for FireballBehaviour.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class FireballBehaviourPool : BehaviourPool<FireballBehaviour>
    {
    }
}
