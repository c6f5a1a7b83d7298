/*
 * Loads a city's content from asset bundles whose names come from AssetBundleNaming, using load
 * operations built on AssetBundleManager. CityContentLoader.Setup must finish first. It loads the
 * city config, whose bundle is unloaded right after reading, then keeps the levels bundle open so
 * LoadLevelConfig can read single levels from it. Last, it clears Unity's bundle cache when the
 * app version code has risen and caps the cache size. Operations run on the shared
 * CoroutineRunner, and GetResult is meaningful only after the Await coroutine completes. A failed
 * load is logged and GetResult stays null.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

using Component = UnityEngine.Component;

namespace alsanor.spiritbubbles.application
{
    public static class AssetBundleNaming
    {
        public static string Normalize(string s)
        {
            // Lowercases and turns spaces into underscores, e.g. "Old Town" becomes "old_town".
            return s.ToLowerInvariant().Replace(" ", "_");
        }

        public static string SceneAssetBundle(string cityId, string sceneId)
        {
            // E.g. city "Old Town" and scene "Main" give "old_town__scn_main"; the dependencies
            // bundle adds "_deps", giving "old_town__scn_main_deps".
            return Normalize(cityId) + "__scn_" + Normalize(sceneId);
        }

        public static string SceneDependenciesAssetBundle(string cityId, string sceneId)
        {
            return SceneAssetBundle(cityId, sceneId) + "_deps";
        }

        public static string LevelsAssetBundle(string cityId)
        {
            return Normalize(cityId) + "__levels";
        }

        public static string CityConfigAssetBundle(string cityId)
        {
            return Normalize(cityId) + "__config";
        }

        public static string SpineCharacterAssetBundle(string characterId)
        {
            // Character bundles share one fixed prefix rather than a city prefix.
            return "00_spine_character_" + Normalize(characterId);
        }
    }

    public class LoadCityConfigOperation : IAssetLoadOperation<CityConfig>
    {
        CityConfig _result;
        string _cityId;
        string _levelName;
        private CoroutineRunner _coroutineRunner;

        public LoadCityConfigOperation(CoroutineRunner coroutineRunner, string cityId)
        {
            _coroutineRunner = coroutineRunner;
            _cityId = cityId;
        }

        public Coroutine Await()
        {
            return _coroutineRunner.StartRoutine(AwaitRoutine());
        }

        IEnumerator AwaitRoutine()
        {
            var assetBundleName = AssetBundleNaming.CityConfigAssetBundle(_cityId);
            var assetBundleLoadOperation = AssetBundleManager.Instance.LoadAssetBundle(assetBundleName);
            yield return assetBundleLoadOperation.Await();

            // Catches a null bundle or an empty asset array; the error is logged and _result stays
            // null.
            try
            {
                var cityConfigWrappers = assetBundleLoadOperation.assetBundle.LoadAllAssets<CityConfigWrapper>();
                // Only the first CityConfigWrapper in the bundle is used.
                var firstAndOnlyAsset = cityConfigWrappers[0];
                _result = firstAndOnlyAsset.config;
            }
            catch (Exception e)
            {
                SBDebug.LogError(e);
            }

            // Unloaded, including its loaded objects, whether or not reading succeeded; a later
            // load of this config fetches the bundle again.
            AssetBundleManager.Instance.Unload(assetBundleName, true);
        }

        public CityConfig GetResult()
        {
            return _result;
        }
    }

    public class LoadLevelConfigOperation : IAssetLoadOperation<LevelConfig>
    {
        LevelConfig _result;
        AssetBundle _levelsAssetBundle;
        string _levelName;
        private CoroutineRunner _coroutineRunner;

        public LoadLevelConfigOperation(CoroutineRunner coroutineRunner, AssetBundle levelsAssetBundle, string levelName)
        {
            _coroutineRunner = coroutineRunner;
            this._levelsAssetBundle = levelsAssetBundle;
            this._levelName = levelName;
        }

        public Coroutine Await()
        {
            return _coroutineRunner.StartRoutine(AwaitRoutine());
        }

        IEnumerator AwaitRoutine()
        {
            // Reads one asset by level name from the levels bundle opened by
            // CityContentLoader.Setup; this call sits outside the try, so that bundle must already
            // be loaded.
            var request = _levelsAssetBundle.LoadAssetAsync<LevelConfigWrapper>(_levelName);
            yield return request;

            try
            {
                // The cast gives null for a missing or mismatched asset; the next line then
                // throws, the catch logs it, and _result stays null.
                var wrapper = request.asset as LevelConfigWrapper;
                _result = wrapper.levelConfig;
            }
            catch (Exception e)
            {
                SBDebug.LogError(e);
            }
        }

        public LevelConfig GetResult()
        {
            return _result;
        }
    }

    public class LoadSpineCharacterOperation : IAssetLoadOperation<SpineCharacterWrapper>
    {
        private SpineCharacterWrapper _result;
        private string _characterId;
        private CoroutineRunner _coroutineRunner;

        public LoadSpineCharacterOperation(CoroutineRunner coroutineRunner, string characterId)
        {
            _coroutineRunner = coroutineRunner;
            _characterId = characterId;
        }

        public Coroutine Await()
        {
            return _coroutineRunner.StartRoutine(AwaitRoutine());
        }

        IEnumerator AwaitRoutine()
        {
            var assetBundleName = AssetBundleNaming.SpineCharacterAssetBundle(_characterId);
            var assetBundleLoadOperation = AssetBundleManager.Instance.LoadAssetBundle(assetBundleName);
            yield return assetBundleLoadOperation.Await();

            try
            {
                var prefabs = assetBundleLoadOperation.assetBundle.LoadAllAssets<GameObject>();
                var firstAndOnlyAsset = prefabs[0];

                // The caller receives a scene instance rather than the prefab asset, and the
                // bundle is unloaded below without destroying loaded objects.
                var instance = UnityEngine.Object.Instantiate(firstAndOnlyAsset);
                _result = instance.GetComponent<SpineCharacterWrapper>();
            }
            catch (Exception e)
            {
                SBDebug.LogError(e);
            }

            // Passing false keeps already loaded objects alive, so the instantiated character
            // keeps its assets.
            AssetBundleManager.Instance.Unload(assetBundleName, false);
        }

        public SpineCharacterWrapper GetResult()
        {
            return _result;
        }
    }

    public class CityContentLoader : ICityContentLoader
    {
        /// <summary>
        /// PlayerPrefs key holding the version code at which the bundle cache was last cleared.
        /// </summary>
        const string PLAYER_PREFS_ASSET_BUNDLE_LAST_VERSION_CODE_USED = "ASSET_BUNDLE_LAST_VERSION_CODE_USED";

        string _cityId;
        CityConfig _cachedCityConfig;
        AssetBundle _levelsAssetBundle;
        private int _assetBundleCacheSize;
        private CoroutineRunner _coroutineRunner;

        /// <summary>
        /// The cache size is later assigned to Caching.maximumAvailableDiskSpace, which counts
        /// bytes.
        /// </summary>
        public CityContentLoader(CoroutineRunner coroutineRunner, string cityId, int assetBundleCacheSize)
        {
            _coroutineRunner = coroutineRunner;
            _cityId = cityId;
            _assetBundleCacheSize = assetBundleCacheSize;
        }

        public Coroutine Setup()
        {
            return _coroutineRunner.StartRoutine(SetupRoutine());
        }

        public void Unload()
        {
            // Only the levels bundle is released here, because the config bundle was already
            // unloaded during setup.
            if (_levelsAssetBundle != null)
            {
                var assetBundleName = AssetBundleNaming.LevelsAssetBundle(_cityId);
                AssetBundleManager.Instance.Unload(assetBundleName, true);
            }
        }

        IEnumerator SetupRoutine()
        {
            var loadCityConfigOperation = new LoadCityConfigOperation(_coroutineRunner, _cityId);
            yield return loadCityConfigOperation.Await();
            _cachedCityConfig = loadCityConfigOperation.GetResult();

            // Order is config first, then the levels bundle; cache cleanup and the size cap run
            // only after both have loaded.
            yield return _coroutineRunner.StartRoutine(LoadLevelsAssetBundle());

            SetupAssetBundleCaching();
        }
        
        IEnumerator LoadLevelsAssetBundle()
        {
            var assetBundleName = AssetBundleNaming.LevelsAssetBundle(_cityId);
            var assetBundleLoadOperation = AssetBundleManager.Instance.LoadAssetBundle(assetBundleName);
            yield return assetBundleLoadOperation.Await();
            _levelsAssetBundle = assetBundleLoadOperation.assetBundle;
        }

        public Coroutine LoadCityScene(string sceneId)
        {
            SBDebug.AddBreadcrumb(String.Format("Loading cityScene {0}:{1}", _cityId, sceneId));
            return _coroutineRunner.StartRoutine(LoadSceneRoutine(sceneId));
        }

        IEnumerator LoadSceneRoutine(string sceneId)
        {
            var sceneAssetBundleName = AssetBundleNaming.SceneAssetBundle(_cityId, sceneId);
            var sceneDependenciesAssetBundleName = AssetBundleNaming.SceneDependenciesAssetBundle(_cityId, sceneId);

            yield return _coroutineRunner.StartRoutine(ContentLoaderHelpers.LoadSceneRoutine(sceneId, sceneAssetBundleName, sceneDependenciesAssetBundleName));
        }

        public IAssetLoadOperation<LevelConfig> LoadLevelConfig(string levelName)
        {
            // Only created here, not started; the caller must yield on Await before GetResult. It
            // captures the levels bundle held now, so call it after Setup.
            var loadLevelConfigOperation = new LoadLevelConfigOperation(_coroutineRunner, _levelsAssetBundle, levelName);
            return loadLevelConfigOperation;
        }

        public CityConfig GetCityConfig()
        {
            return _cachedCityConfig;
        }

        void SetupAssetBundleCaching()
        {
            // GetInt returns 0 when the key is absent, so on first run the cache is cleared
            // whenever the version number is above 0.
            var assetBundleLastSystemVersionCodeUsed = PlayerPrefs.GetInt(PLAYER_PREFS_ASSET_BUNDLE_LAST_VERSION_CODE_USED);
            var systemVersionCode = Versioning.Version.Load().GetAsNumber();

            // Clears only when the version rises; an equal or lower version leaves the cache and
            // the stored value untouched.
            if (systemVersionCode > assetBundleLastSystemVersionCodeUsed)
            {
                Caching.CleanCache();
                // Saving right away keeps the stored version from being lost if the app quits
                // before PlayerPrefs would be written.
                PlayerPrefs.SetInt(PLAYER_PREFS_ASSET_BUNDLE_LAST_VERSION_CODE_USED, systemVersionCode);
                PlayerPrefs.Save();

                string message = "Cleaning asset bundle cache";
                SBDebug.AddBreadcrumb(message);
            }

            //Cap assetbundle caching
            Caching.maximumAvailableDiskSpace = _assetBundleCacheSize;
        }
        
    }
}
