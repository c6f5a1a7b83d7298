/*
 * IBehaviourData links data to a MonoBehaviour of type T through a settable property.
 * INotifiablePooledBehaviour receives OnSpawned, named for when a pooled object is spawned.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.foundation
{
    public interface IBehaviourData<T> where T : MonoBehaviour
    {
        T Behaviour { get; set; }
    }

    public interface INotifiablePooledBehaviour
    {
        void OnSpawned();
    }
}
