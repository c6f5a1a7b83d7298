using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// View of a fire objective torch, paired with its FireObjectiveFlammableData by the engine that creates it. Its
    /// trigger reports the bubbles passing through it.
    /// </summary>
    public class FireObjectiveFlammableBehaviour : DataBehaviour<FireObjectiveFlammableData>
    {
        public readonly Signal<FireObjectiveFlammableBehaviour, BubbleBehaviour> bubbleEnteredSignal = new Signal<FireObjectiveFlammableBehaviour, BubbleBehaviour>();

        public ParticleSystem fireParticles;

        private void OnTriggerEnter2D(Collider2D otherCollider)
        {
            BubbleBehaviour bubble = otherCollider.GetComponent<BubbleBehaviour>();
            if (bubble != null && bubble.data != null)
            {
                bubbleEnteredSignal.Dispatch(this, bubble);
            }
        }
    }
}
