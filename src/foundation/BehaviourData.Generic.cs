using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Data half of a data-behaviour pair. BaseEngine attaches and detaches the behaviour.
    /// </summary>
    public class BehaviourData<T> : IBehaviourData<T> where T : MonoBehaviour
    {
        public T Behaviour { get; set; }
    }
}
