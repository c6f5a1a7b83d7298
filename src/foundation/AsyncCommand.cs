using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Parameterless async command: ExecuteAsync runs Run on the CoroutineRunner.
    /// </summary>
    public abstract class AsyncCommand : BaseAsyncCommand
    {
        public Coroutine ExecuteAsync()
        {
            return StartCoroutine(Run());
        }

        protected abstract IEnumerator Run();
    }
}
