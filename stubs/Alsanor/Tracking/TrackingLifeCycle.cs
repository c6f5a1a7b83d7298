// Stands in for the Alsanor tracking SDK's Unity hook (Alsanor.Tracking.Unity): passes the player loop's life cycle to the session tracker.
using UnityEngine;

namespace Alsanor.Tracking
{
    public class TrackingLifeCycle : MonoBehaviour
    {
        public ILifeCycleReceiver receiver;

        private bool _hasStarted;

        private void Start()
        {
            _hasStarted = true;
            receiver.Awake();
            receiver.Start();
        }

        private void Update()
        {
            receiver.Update(UnityEngine.Time.unscaledDeltaTime);
        }

        private void OnApplicationPause(bool paused)
        {
            if (_hasStarted)
            {
                receiver.OnApplicationPause(paused);
            }
        }
    }
}
