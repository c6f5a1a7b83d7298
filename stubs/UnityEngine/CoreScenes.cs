// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's scene table (Engine.SceneBuilder).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene : IEquatable<Scene>
    {
        internal int _handle;

        public int handle => _handle;
        public string name => SceneManager.NameOf(this);
        public bool isLoaded => SceneManager.IsLoaded(this);
        /// <summary>
        /// Always -1 in this stub, while Unity gives the scene's index in the build settings, using
        /// -1 only for a scene that is not in them.
        /// </summary>
        public int buildIndex => -1;
        public int rootCount => GetRootGameObjects().Length;

        public bool IsValid()
        {
            return _handle != 0;
        }

        public GameObject[] GetRootGameObjects()
        {
            var self = this;
            return Engine.AllGameObjects().Where(g => g.transform.parent == null && g._scene == self).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a._handle == b._handle;
        public static bool operator !=(Scene a, Scene b) => a._handle != b._handle;
        public bool Equals(Scene other) => _handle == other._handle;
        public override bool Equals(object obj) => obj is Scene other && Equals(other);
        public override int GetHashCode() => _handle;
    }

    public static class SceneManager
    {
        private class PendingLoad
        {
            public string name;
            public LoadSceneMode mode;
            public AsyncOperation operation;
        }

        private static int _nextHandle = 1;
        private static readonly Dictionary<int, string> _loaded = new Dictionary<int, string>();
        private static readonly List<PendingLoad> _pending = new List<PendingLoad>();
        private static Scene _active = CreateScene("Launcher");
        private static Scene _dontDestroyOnLoad = CreateScene("DontDestroyOnLoad");
        internal static Scene? OverrideSceneForNewObjects;

        internal static Scene SceneForNewObjects => OverrideSceneForNewObjects ?? _active;
        internal static Scene DontDestroyOnLoadScene => _dontDestroyOnLoad;
        internal static bool HasPendingLoads => _pending.Count > 0;

        private static Scene CreateScene(string name)
        {
            var scene = new Scene { _handle = _nextHandle++ };
            _loaded[scene._handle] = name;
            return scene;
        }

        internal static string NameOf(Scene scene)
        {
            return _loaded.TryGetValue(scene._handle, out var n) ? n : null;
        }

        internal static bool IsLoaded(Scene scene)
        {
            return _loaded.ContainsKey(scene._handle);
        }

        /// <summary>The names of the open scenes, without the engine's own DontDestroyOnLoad scene (for the host).</summary>
        public static string[] OpenSceneNames => _loaded.Where(p => p.Key != _dontDestroyOnLoad._handle).Select(p => p.Value).ToArray();

        public static Scene GetActiveScene()
        {
            return _active;
        }

        public static Scene GetSceneByName(string name)
        {
            var match = _loaded.Where(p => p.Value == name).Select(p => p.Key).FirstOrDefault();
            return new Scene { _handle = match };
        }

        /// <summary>As in Unity, the load happens at the start of the next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Enqueue(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Enqueue(sceneName, mode);
        }

        private static AsyncOperation Enqueue(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            _pending.Add(new PendingLoad { name = sceneName, mode = mode, operation = op });
            return op;
        }

        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(string sceneName)
        {
            var scene = GetSceneByName(sceneName);
            if (!scene.IsValid())
            {
                Debug.LogError("Scene to unload is invalid: " + sceneName);
                return false;
            }
            Unload(scene, true);
            return true;
        }

        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }
            Unload(scene, true);
            return true;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return UnloadSceneAsync(GetSceneByName(sceneName));
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return null;
            }
            // In this stub the unload runs at once, even for the last loaded scene, which Unity
            // refuses to unload.
            Unload(scene, true);
            var op = new AsyncOperation();
            // The operation is already complete when it is returned, while Unity finishes an
            // unload over later frames.
            op.Complete();
            return op;
        }

        private static void Unload(Scene scene, bool keepAnActiveScene)
        {
            Engine.DestroyScene(scene);
            _loaded.Remove(scene._handle);
            if (_active == scene && keepAnActiveScene)
            {
                var next = _loaded.Keys.FirstOrDefault(h => h != _dontDestroyOnLoad._handle);
                _active = next != 0 ? new Scene { _handle = next } : CreateScene("Untitled");
            }
        }

        internal static void ProcessPendingLoads()
        {
            var loads = _pending.ToArray();
            _pending.Clear();
            foreach (var load in loads)
            {
                if (load.mode == LoadSceneMode.Single)
                {
                    foreach (var handle in _loaded.Keys.Where(h => h != _dontDestroyOnLoad._handle).ToArray())
                    {
                        Unload(new Scene { _handle = handle }, false);
                    }
                }
                var scene = CreateScene(load.name);
                if (load.mode == LoadSceneMode.Single || !GetActiveSceneValid())
                {
                    _active = scene;
                }
                OverrideSceneForNewObjects = scene;
                bool built;
                try
                {
                    built = Engine.SceneBuilder != null && Engine.SceneBuilder(load.name);
                }
                finally
                {
                    OverrideSceneForNewObjects = null;
                }
                if (!built)
                {
                    _loaded.Remove(scene._handle);
                    Debug.LogError("Scene '" + load.name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                    continue;
                }
                Debug.Log("Scene loaded: " + load.name);
                Time.OnLevelLoaded();
                load.operation.Complete();
            }
        }

        private static bool GetActiveSceneValid()
        {
            return _loaded.ContainsKey(_active._handle);
        }
    }
}
