using System;
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using Object = UnityEngine.Object;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Block and wait for an animatable scene to appear and animation complete. Will wait for an instance of the scene root
    /// to become available if not yet so. Access to scene root after completion through generic type LoadedSceneRoot.
    /// </summary>
    public class WaitForAnimatedSceneToAppearCommand<T> : BaseAsyncCommand where T : SceneRoot, IAnimationStatusReporter
    {
        [Inject]
        public IBlockInputEngine _blockInputEngine { private get; set; }
        public T LoadedSceneRoot { get; private set; }

        public Coroutine ExecuteAsync()
        {
            return StartCoroutine(Run());
        }

        /// <summary>
        /// Input stays locked through both waits. If the root never appears or never reports
        /// DidAppear, the lock is never released.
        /// </summary>
        private IEnumerator Run()
        {
            // Block input
            BlockInputToken blockInputToken = _blockInputEngine.LockInput(this.GetType().ToString());

            // Cleared first so the loop below always looks the root up again instead of reusing
            // one from an earlier run.
            LoadedSceneRoot = null;

            // Wait for scene root to become available
            while (LoadedSceneRoot == null)
            {
                // Polls once per frame. The scene may still be loading when this command starts.
                LoadedSceneRoot = SceneRoot.GetInstance<T>();
                yield return null;
            }

            // Wait for animation completion
            while (LoadedSceneRoot.DidAppear == false)
                yield return null;

            // Release input block
            _blockInputEngine.UnlockInput(blockInputToken);
        }
    }
}
