using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Passes the colliders staying in this object's trigger on as a signal, each physics step.
    /// </summary>
    public class ColliderStayEventsReporter : MonoBehaviour
    {
        public readonly Signal<Collider2D> triggerStaySignal = new Signal<Collider2D>();

        private void OnTriggerStay2D(Collider2D otherCollider)
        {
            triggerStaySignal.Dispatch(otherCollider);
        }
    }
}
