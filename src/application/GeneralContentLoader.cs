/*
 * Loads content that is not tied to the current city: the city miniature scene from its asset
 * bundles, and Spine characters by id. Both use the coroutine runner given at construction.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class GeneralContentLoader : IGeneralContentLoader
    {

        private CoroutineRunner _coroutineRunner;

        public GeneralContentLoader(CoroutineRunner coroutineRunner)
        {
            _coroutineRunner = coroutineRunner;
        }

        /// <summary>
        /// The scene id is fixed, and only the bundle names change with the city. The returned
        /// coroutine lets the caller wait until the bundles and the additive scene load are done.
        /// </summary>
        public Coroutine LoadMiniatureScene(string cityId)
        {
            string sceneId = "CityMiniature";
            SBDebug.AddBreadcrumb(string.Format("Loading miniature scene {0}:{1}", cityId, sceneId));
            string sceneAssetBundleName = AssetBundleNaming.SceneAssetBundle(cityId, sceneId);
            string sceneAssetBundleDependenciesName = AssetBundleNaming.SceneDependenciesAssetBundle(cityId, sceneId);
            return _coroutineRunner.StartRoutine(ContentLoaderHelpers.LoadSceneRoutine(sceneId, sceneAssetBundleName, sceneAssetBundleDependenciesName));
        }

        /// <summary>
        /// The runner and character id are handed to a new load operation, which the caller holds
        /// to wait for the character.
        /// </summary>
        public IAssetLoadOperation<foundation.SpineCharacterWrapper> LoadSpineCharacter(string characterId)
        {
            return new LoadSpineCharacterOperation(_coroutineRunner, characterId);
        }
    }

}
