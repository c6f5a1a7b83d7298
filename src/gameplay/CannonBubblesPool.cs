using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Pool that supplies CannonBubbleBehaviour instances.
    /// </summary>
    public class CannonBubblesPool : BehaviourPool<CannonBubbleBehaviour>
    {
    }
}
