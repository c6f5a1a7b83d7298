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
            get { return _current.featureFlags; }
        }

        void Awake()
        {
            _current = this;
        }
    }
}
