using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Command whose work runs as coroutines on the context's CoroutineRunner, so it outlives the
    /// caller's own objects.
    /// </summary>
    public abstract class BaseAsyncCommand : BaseCommand
    {
        [Inject]
        public CoroutineRunner _coroutineRunner { protected get; set; }

        protected Coroutine StartCoroutine(IEnumerator routine)
        {
            return _coroutineRunner.StartRoutine(routine);
        }

        protected void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
