/*
 * Loads the current city's background scene as a coroutine and passes its root to the city engine.
 * The scene id comes from the current city content listing. The root is looked up only after the
 * load has been waited for, so that it already exists in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class LoadCityBackgroundCommand : AsyncCommand
    {
        [Inject] public ContentService  _contentService { private get; set; }
        [Inject] public ICityEngine             _cityEngine  { private get; set; }
        [Inject] public IResourceDescriptionConfig _resourceDescriptionConfig { private get; set; }

        public LoadCityBackgroundCommand()
        {
        }

        protected override IEnumerator Run()
        {
            ICityContentLoader contentLoader = _contentService.GetCurrentCityContentLoader();
            ICityContentListing cityContent = _contentService.GetCurrentCityContent();
            string backgroundId = cityContent.GetCityBackground();
            // Waits for the scene load; looking up the root before this would not find it.
            yield return contentLoader.LoadCityScene(backgroundId);
            CityBackgroundRoot cityBackground = SceneRoot.GetInstance<CityBackgroundRoot>();
            // The resource description config is passed along with the background for the engine's
            // use.
            _cityEngine.AddBackground(cityBackground, _resourceDescriptionConfig);
        }
    }
}
