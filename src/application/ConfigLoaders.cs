/*
 * Loads asset bundles packaged with the app through Unity's download cache and keeps one load
 * operation per bundle name. AssetBundleManager creates each operation, which starts its load
 * coroutine in its constructor on the manager's CoroutineRunner. Callers yield on Await until the
 * assetBundle field is set. Unload releases the bundle and drops the operation, so a later request
 * for the same name starts a new load. The application version code is the cache version, so a new
 * app version number gets a fresh cached copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.application
{
    public class AssetBundleLoadOperation
    {
        public string assetBundleName;
        public AssetBundle assetBundle;

        private int _applicationVersionCode;
        private bool _isDone;
        private CoroutineRunner _coroutineRunner;

        public AssetBundleLoadOperation(CoroutineRunner coroutineRunner, string assetBundleName, int applicationVersionCode)
        {
            _coroutineRunner = coroutineRunner;
            this.assetBundleName = assetBundleName;
            _applicationVersionCode = applicationVersionCode;
            // Loading starts at construction, so Await only waits for this routine to finish.
            _coroutineRunner.StartRoutine(LoadRoutine());
        }

        public Coroutine Await()
        {
            return _coroutineRunner.StartRoutine(AwaitRoutine());
        }

        /// <summary>
        /// Checks once per frame until LoadRoutine sets _isDone.
        /// </summary>
        IEnumerator AwaitRoutine()
        {
            while (!_isDone)
            {
                yield return null;
            }
        }

        string GetStreamingAssetsPath()
        {
            // A jar URL into the application package's assets folder, the form Unity uses to reach
            // streaming assets inside an Android APK.
            var path = "jar:file://" + Application.dataPath + "!/assets";

            return path;
        }

        IEnumerator LoadRoutine()
        {
            // Download and save assetbundle into cache
            var url = GetStreamingAssetsPath() + "/" + assetBundleName;
            SBDebug.AddBreadcrumb("Load Assetbundle: " + url);

            // The same URL with the same version reuses the cached bundle; a different version
            // number makes Unity fetch and cache it again.
            WWW www = WWW.LoadFromCacheOrDownload(url, _applicationVersionCode);
            yield return www;

            // _isDone is set after the request completes whatever its outcome, so waiters resume
            // even when assetBundle is null.
            assetBundle = www.assetBundle;
            _isDone = true;
        }
    }

    public class AssetBundleManager : MonoBehaviour
    {
        private CoroutineRunner _coroutineRunner;
        private int _applicationVersionCode;

        private Dictionary<string, AssetBundleLoadOperation> _assetBundleLoadOperations =
            new Dictionary<string, AssetBundleLoadOperation>();

        public static AssetBundleManager Instance
        {
            get
            {
                // Searches the loaded scenes on each access; when no manager exists, it creates
                // one on a new object that survives scene loads.
                var manager = FindObjectOfType<AssetBundleManager>();
                if (manager == null)
                {
                    var newGameObject = new GameObject("AssetBundleManager");
                    DontDestroyOnLoad(newGameObject);
                    manager = newGameObject.AddComponent<AssetBundleManager>();
                }

                return manager;
            }
        }

        void Awake()
        {
            // Sets up the runner and version code that every operation created by LoadAssetBundle
            // depends on.
            _coroutineRunner = gameObject.AddComponent<CoroutineRunner>();
            _applicationVersionCode = Versioning.Version.Load().GetAsNumber();
        }

        public AssetBundleLoadOperation LoadAssetBundle(string assetBundleName)
        {
            // A repeated request returns the existing operation, possibly still loading, so a
            // bundle loads once until it is unloaded.
            if (_assetBundleLoadOperations.ContainsKey(assetBundleName))
            {
                return _assetBundleLoadOperations[assetBundleName];
            }

            AssetBundleLoadOperation operation = new AssetBundleLoadOperation(_coroutineRunner, assetBundleName, _applicationVersionCode);
            _assetBundleLoadOperations[assetBundleName] = operation;
            return operation;
        }

        public void Unload(string assetBundleName, bool unloadAllLoadedObjects)
        {
            SBDebug.AddBreadcrumb("Unload Assetbundle: " + assetBundleName);
            if (_assetBundleLoadOperations.ContainsKey(assetBundleName))
            {
                var operation = _assetBundleLoadOperations[assetBundleName];
                if (operation.assetBundle != null)
                {
                    operation.assetBundle.Unload(unloadAllLoadedObjects);
                }
                // The entry is removed even when the bundle is null, so the next request retries
                // the load.
                _assetBundleLoadOperations.Remove(assetBundleName);
            }
            else
            {
                SBDebug.LogError("Don't have asset bundle loaded", assetBundleName);
            }
        }
    }
}
