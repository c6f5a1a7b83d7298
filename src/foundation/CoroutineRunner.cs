using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Scene component that runs coroutines for objects that are not MonoBehaviours.
    /// </summary>
    public class CoroutineRunner : MonoBehaviour
    {
        public Coroutine StartRoutine(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }
    }
}
