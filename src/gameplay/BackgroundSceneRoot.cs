using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Root of a gameplay background scene: its camera and how much it follows the gameplay
    /// camera.
    /// </summary>
    public class BackgroundSceneRoot : SceneRoot
    {
        public Camera sceneCamera;
        public float parallaxCoefficient;
    }
}
