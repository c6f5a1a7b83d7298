using System.Collections;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Loads a scene additively, by default the one named after the root type, and waits until its
    /// root exists. The root is then injected from this context and post-constructed.
    /// </summary>
    public class LoadSceneAdditiveCommand<TRoot> : BaseAsyncCommand where TRoot : SceneRoot
    {
        [Inject]
        public IInjectionBinder _injectionBinder { private get; set; }

        public TRoot LoadedSceneRoot { get; private set; }

        public Coroutine ExecuteAsync()
        {
            return ExecuteAsync(typeof(TRoot).Name);
        }

        public Coroutine ExecuteAsync(string sceneName)
        {
            return StartCoroutine(Run(sceneName));
        }

        private IEnumerator Run(string sceneName)
        {
            SBDebug.AddBreadcrumb("Load scene additive: " + sceneName);
            LoadedSceneRoot = null;

            yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

            LoadedSceneRoot = SceneRoot.GetInstance<TRoot>();
            while (LoadedSceneRoot == null)
            {
                yield return null;
                LoadedSceneRoot = SceneRoot.GetInstance<TRoot>();
            }

            _injectionBinder.injector.Inject(LoadedSceneRoot);
            LoadedSceneRoot.OnPostConstruct();
        }
    }
}
