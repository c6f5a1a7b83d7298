using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Where an element starts (its spawn world y) and its entry in the physics culling list,
    /// which PhysicsCullingModel clears once the element leaves the list.
    /// </summary>
    public class PhysicsCullingInfo<T>
    {
        public float initialYPos;
        public LinkedListNode<T> cullingListNode;
    }
}
