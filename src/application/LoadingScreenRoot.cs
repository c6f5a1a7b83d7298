using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The screen that covers a scene switch. It outlives the scene load it covers and is
    /// destroyed once hidden.
    /// </summary>
    public class LoadingScreenRoot : SceneRoot
    {
        public const float FADE_DURATION = 0.3f;

        public CanvasGroup canvasGroup;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
