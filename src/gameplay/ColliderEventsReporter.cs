using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Passes the trigger entries of this object's collider on as a signal.
    /// </summary>
    public class ColliderEventsReporter : MonoBehaviour
    {
        public readonly Signal<Collider2D> triggerEnterSignal = new Signal<Collider2D>();

        private void OnTriggerEnter2D(Collider2D otherCollider)
        {
            triggerEnterSignal.Dispatch(otherCollider);
        }
    }
}
