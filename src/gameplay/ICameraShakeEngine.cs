/*
 * Camera shake engine, scaled by how many grid nodes exploded, with a separate shake for the
 * pigeon house.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ICameraShakeEngine
    {
        void ShakeWithGridNodesExploded(int gridNodesCount);
        void ShakeForPigeonHouse();
    }
}
