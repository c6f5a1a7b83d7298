using UnityEngine;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Scene component that holds the feature flags and gives static code access to them.
    /// </summary>
    public class FeatureFlagsContainer : MonoBehaviour
    {
        private static FeatureFlagsContainer _current;

        public FeatureFlags featureFlags = new FeatureFlags();

        public static FeatureFlags Instance
        {
            get
            {
                // Looked up when asked for before this container's Awake, or after it was destroyed.
                if (!_current)
                {
                    _current = FindObjectOfType<FeatureFlagsContainer>();
                }
                return _current.featureFlags;
            }
        }

        void Awake()
        {
            _current = this;
        }
    }
}
