/*
 * Holds the game's content listing and the loaders built from it. Init must run before anything
 * else, because it loads the "ContentListing" resource, builds the world-cities helper and creates
 * the general loader. SelectCity keeps at most one city loader: moving to another city unloads the
 * old loader and sets up a new one. The getters return whatever the last Init or SelectCity left
 * in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using Object = UnityEngine.Object;

namespace alsanor.spiritbubbles.application
{

    public class ContentService
    {

        [Inject]
        public CoroutineRunner _coroutineRunner { private get; set; }

        [Inject]
        public ConfigService _configService { private get; set; }

        private IContentListing _contentListing;

        private ICityContentListing _currentCityContentListing;
        private ICityContentLoader _currentCityContentLoader;

        private IGeneralContentLoader _generalContentLoader;
        private WorldCitiesContentHelper _worldCities;

        public void Init()
        {
            SetupContentListing();
            SetupGeneralContentLoader();
        }

        private void SetupContentListing()
        {
            // Resources.Load returns null when no asset of that name exists, so the
            // "ContentListing" resource must be present for Init to succeed.
            ContentListingWrapper contentListingWrapper = Resources.Load<ContentListingWrapper>("ContentListing");
            _contentListing = contentListingWrapper.contentListing;
            _worldCities = new WorldCitiesContentHelper(_contentListing);
        }

        private void SetupGeneralContentLoader()
        {
            _generalContentLoader = new GeneralContentLoader(_coroutineRunner);
        }

        public Coroutine SelectCity(string cityId)
        {
            return _coroutineRunner.StartRoutine(SelectCityRoutine(cityId));
        }

        /// <summary>
        /// Example: with city "a" current, SelectCity("a") ends at once. SelectCity("b") replaces
        /// the listing, unloads the "a" loader, and then awaits Setup of a new loader for "b".
        /// </summary>
        private IEnumerator SelectCityRoutine(string cityId)
        {
            if (_currentCityContentListing != null && _currentCityContentListing.GetWorldCityConfig().cityId == cityId)
            {
                yield break;
            }
            _currentCityContentListing = _worldCities.GetCityContentForId(cityId);
            if (_currentCityContentLoader != null)
            {
                _currentCityContentLoader.Unload();
            }
            // The cache size is read on each city switch, so the new loader uses the current
            // config value.
            int assetBundleCacheSize = _configService.GetConfig<GeneralConfig>().assetBundleCacheSize;
            _currentCityContentLoader = new CityContentLoader(_coroutineRunner, cityId, assetBundleCacheSize);
            yield return _currentCityContentLoader.Setup();
        }

        /// <summary>
        /// Returns null until the first SelectCity has run.
        /// </summary>
        public ICityContentListing GetCurrentCityContent()
        {
            return _currentCityContentListing;
        }

        public ICityContentLoader GetCurrentCityContentLoader()
        {
            return _currentCityContentLoader;
        }

        public IGeneralContentLoader GetGeneralContentLoader()
        {
            return _generalContentLoader;
        }

        public List<ICityContentListing> ListCityContent()
        {
            return _contentListing.ListCityContent();
        }

        public List<string> ListSpineCharacters()
        {
            return _contentListing.ListSpineCharacters();
        }

        public WorldCitiesContentHelper GetWorldCities()
        {
            return _worldCities;
        }
    }

}
