/*
 * BindCamera records the background camera's start position and the gameplay camera's start y.
 * Each late update then sets the background camera to its start, raised by the gameplay camera's
 * climb times the coefficient.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Moves the background scene's camera with the gameplay camera, scaled by the parallax
    /// coefficient.
    /// </summary>
    public class LevelBackgroundEngine : BaseEngine, ILevelBackgroundEngine
    {
        [Inject]
        public IGameplayCameraEngine _gameplayCameraEngine { private get; set; }

        private Camera _backgroundCamera;
        private float _parallaxCoefficient;
        private Vector3 _backgroundStart;
        private float _gameplayStartY;

        public void BindCamera(Camera backgroundCamera, float parallaxCoefficient)
        {
            _backgroundCamera = backgroundCamera;
            _parallaxCoefficient = parallaxCoefficient;
            _backgroundStart = backgroundCamera.transform.position;
            _gameplayStartY = _gameplayCameraEngine.GetCamera().transform.position.y;
        }

        private void LateUpdate()
        {
            // Nothing moves until BindCamera has run.
            if (_backgroundCamera != null)
            {
                float offset = _gameplayCameraEngine.GetCamera().transform.position.y - _gameplayStartY;
                // E.g. with the gameplay camera 10 units above its start and a coefficient of 0.3,
                // the background sits 3 units above its start.
                _backgroundCamera.transform.position = _backgroundStart + Vector3.up * offset * _parallaxCoefficient;
            }
        }
    }
}
