/*
 * Takes the background camera together with its parallax coefficient.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ILevelBackgroundEngine : IBaseEngine
    {
        void BindCamera(Camera backgroundCamera, float parallaxCoefficient);
    }
}
