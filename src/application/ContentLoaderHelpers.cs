/*
 * Loads a scene from asset bundles. The scene bundle and then its dependencies bundle are each
 * awaited before the scene load begins, because the scene's content comes from them. Afterwards
 * both bundles are unloaded with false, so objects already loaded from them stay in memory.
 */
using System.Collections;
using UnityEngine.SceneManagement;

namespace alsanor.spiritbubbles.application
{

    public static class ContentLoaderHelpers
    {

        public static IEnumerator LoadSceneRoutine(
            string sceneId, string sceneAssetBundleName, string sceneDependenciesAssetBundleName)
        {
            AssetBundleLoadOperation sceneAssetBundleLoadOperation;
            AssetBundleLoadOperation sceneAssetBundleDependenciesLoadOperation;

            sceneAssetBundleLoadOperation = AssetBundleManager.Instance.LoadAssetBundle(sceneAssetBundleName);
            yield return sceneAssetBundleLoadOperation.Await();
            sceneAssetBundleDependenciesLoadOperation = AssetBundleManager.Instance.LoadAssetBundle(sceneDependenciesAssetBundleName);
            yield return sceneAssetBundleDependenciesLoadOperation.Await();

            // Additive mode keeps the scenes that are already open.
            yield return SceneManager.LoadSceneAsync(sceneId, LoadSceneMode.Additive);

            // unload asset bundles without deleting loaded resources
            AssetBundleManager.Instance.Unload(sceneAssetBundleName, false);
            AssetBundleManager.Instance.Unload(sceneDependenciesAssetBundleName, false);
        }
    }
}
