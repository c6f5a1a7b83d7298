using System;
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Displays a non-modal scene as a child of a NonModalTutorialSceneRoot which displays in an overlay canvas.
    /// The optional callback can be used to issue commands poking some data into it before the transition.
    /// </summary>
    public class ShowNonModalTutorialSceneCommand<TRoot> : alsanor.spiritbubbles.foundation.BaseAsyncCommand
        where TRoot : NonModalTutorialSceneRoot
    {
        [Inject]
        public IBlockInputEngine _blockInputEngine { private get; set; }

        [Inject]
        public alsanor.spiritbubbles.foundation.CommandFactory _commandFactory { private get; set; }

        public ShowNonModalTutorialSceneCommand()
        {
        }

        /// <summary>
        /// <param name="beforeShowCallback"> optional callback to poke data into the scene root before the transition </param>
        /// </summary>
        public Coroutine ExecuteAsync(Action<TRoot> beforeShowCallback = null)
        {
            return StartCoroutine(Run(beforeShowCallback));
        }

        /// <summary>
        /// Input is locked while the scene loads and opens, unlocked while the player reads, then
        /// locked again for close and destroy. The player can only touch the scene between Open and
        /// completion.
        /// </summary>
        private IEnumerator Run(Action<TRoot> beforeShowCallback = null)
        {
            var rootType = typeof(TRoot);
            var commandName = $"Show root: {rootType.Name}";
            SBDebug.AddBreadcrumb(commandName);

            // block input
            BlockInputToken blockInputToken = _blockInputEngine.LockInput(commandName);

            // load scene add async
            var loadSceneAdditiveCommand = _commandFactory.Get<LoadSceneAdditiveCommand<TRoot>>();
            yield return loadSceneAdditiveCommand.ExecuteAsync();
            TRoot loadedRoot = loadSceneAdditiveCommand.LoadedSceneRoot;

            // Keeps the freshly loaded root invisible for one frame, so it isn't seen before the
            // callback configures it and Open shows it.
            loadedRoot.canvasGroup.alpha = 0.0f;
            yield return null;

            // The callback runs after the scene is loaded and before Open. Data poked in here is
            // in place when the transition starts.
            if (beforeShowCallback != null)
                beforeShowCallback(loadedRoot);

            // open scene
            yield return loadedRoot.Open();

            // release input block
            _blockInputEngine.UnlockInput(blockInputToken);

            // Skips the wait if the root completed during Open.
            if (loadedRoot.IsCompleted == false)
                yield return loadedRoot.WaitForCompletion();

            // close scene
            blockInputToken = _blockInputEngine.LockInput("close " + commandName);
            // Input stays locked until the root is destroyed, so nothing can reach a scene that is
            // closing.
            yield return loadedRoot.Close();

            // destroy scene
            Destroy(loadedRoot.gameObject);

            // release input block
            _blockInputEngine.UnlockInput(blockInputToken);

            SBDebug.AddBreadcrumb($"Hide root: {rootType.Name}");
        }
    }
}
