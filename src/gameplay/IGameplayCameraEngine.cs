/*
 * Exposes the gameplay camera; the on-screen sensor reads its bounds on every step.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IGameplayCameraEngine
    {
        Camera GetCamera();
    }
}
