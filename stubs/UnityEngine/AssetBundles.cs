// Stand-in for Unity's asset bundles, WWW and the bundle cache: a bundle is the folder StreamingAssets/<bundleName>/ of JSON text assets (name = file name) and scene files (<SceneName>.unity).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private const string SceneExtension = ".unity";
        private static readonly HashSet<string> _loadableScenes = new HashSet<string>();

        private readonly string _folder;
        private readonly List<Object> _loadedAssets = new List<Object>();
        private bool _unloaded;

        private AssetBundle(string folder)
        {
            _folder = folder;
            name = Path.GetFileName(folder);
            foreach (var scene in SceneFiles())
            {
                _loadableScenes.Add(Path.GetFileNameWithoutExtension(scene));
            }
        }

        /// <summary>The scenes of every scene bundle loaded so far (for the host's scene table).</summary>
        public static IEnumerable<string> LoadableSceneNames => _loadableScenes.ToArray();

        internal static AssetBundle LoadFromFolder(string folder)
        {
            return Directory.Exists(folder) ? new AssetBundle(folder) : null;
        }

        private IEnumerable<string> SceneFiles()
        {
            return Directory.GetFiles(_folder, "*" + SceneExtension);
        }

        private IEnumerable<string> AssetFiles()
        {
            return Directory.GetFiles(_folder).Where(f => !f.EndsWith(SceneExtension)).OrderBy(f => f, StringComparer.Ordinal);
        }

        private Object Read(string file, Type type)
        {
            if (_unloaded)
            {
                throw new InvalidOperationException("The AssetBundle '" + name + "' has been unloaded.");
            }
            if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
            {
                // A prefab asset (the Spine character bundles) names its root component: {"component": "Full.Type.Name"},
                // and may give the serialized fields of the parts under it: "parts": {"Full.Type.Name": {"field": value}}.
                var json = LitJson.JsonMapper.ToObject(File.ReadAllText(file));
                GameObject prefab = Engine.PrefabBuilder(TypeNamed((string)json["component"]), Path.GetFileNameWithoutExtension(file));
                if (json.ContainsKey("parts"))
                {
                    foreach (string partName in json["parts"].Keys)
                    {
                        Type partType = TypeNamed(partName);
                        foreach (Component part in prefab.GetComponentsInChildren<Component>(true).Where(partType.IsInstanceOfType))
                        {
                            foreach (string fieldName in json["parts"][partName].Keys)
                            {
                                var field = part.GetType().GetField(fieldName);
                                field.SetValue(part, LitJson.JsonMapper.ToObject(json["parts"][partName][fieldName].ToJson(), field.FieldType));
                            }
                        }
                    }
                }
                _loadedAssets.Add(prefab);
                return type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
            var asset = Resources.ReadAsset(File.ReadAllText(file), Path.GetFileNameWithoutExtension(file), type);
            _loadedAssets.Add(asset);
            return asset;
        }

        private static Type TypeNamed(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).First(t => t != null);
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            return AssetFiles().Select(f => Read(f, typeof(T))).OfType<T>().ToArray();
        }

        /// <summary>Completes at once; the request's asset is null when the bundle has no asset of that name.</summary>
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            string file = AssetFiles().FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
            var request = new AssetBundleRequest(file != null ? Read(file, typeof(T)) : null);
            request.Complete();
            return request;
        }

        /// <summary>With unloadAllLoadedObjects the assets read from the bundle are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            _unloaded = true;
            if (unloadAllLoadedObjects)
            {
                foreach (var asset in _loadedAssets)
                {
                    DestroyImmediate(asset);
                }
            }
            _loadedAssets.Clear();
        }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset)
        {
            this.asset = asset;
        }

        public Object asset { get; }
    }

    /// <summary>Only bundle loads: the bundle named by the URL's last segment comes from StreamingAssets, at once.</summary>
    public sealed class WWW : CustomYieldInstruction
    {
        private WWW(string url)
        {
            this.url = url;
        }

        internal string url { get; }
        internal string error { get; private set; }
        public AssetBundle assetBundle { get; private set; }
        public bool isDone => true;

        public override bool keepWaiting => !isDone;

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var www = new WWW(url);
            string bundleName = url.Substring(url.LastIndexOf('/') + 1);
            www.assetBundle = AssetBundle.LoadFromFolder(Path.Combine(Application.streamingAssetsPath, bundleName));
            if (www.assetBundle == null)
            {
                www.error = "Cannot load asset bundle '" + bundleName + "' from " + url;
            }
            else
            {
                Caching.Store(url, version);
            }
            return www;
        }
    }

    /// <summary>The bundle cache: which URL is cached at which version, and its size cap.</summary>
    public static class Caching
    {
        private static readonly Dictionary<string, int> _cached = new Dictionary<string, int>();

        public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;

        internal static void Store(string url, int version)
        {
            _cached[url] = version;
        }

        public static bool CleanCache()
        {
            _cached.Clear();
            return true;
        }
    }
}
