/*
 * Interfaces for listing and loading game content inside Unity coroutines. IContentListing
 * enumerates cities and spine characters, and each ICityContentListing gives a city's config and
 * asset names. The loaders return a Coroutine to yield on, or an IAssetLoadOperation. For an
 * IAssetLoadOperation, yield on Await first and then read GetResult.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public interface IAssetLoadOperation<T>
    {
        Coroutine Await();
        T GetResult();
    }

    public interface IContentListing
    {
        List<ICityContentListing> ListCityContent();

        List<string> ListSpineCharacters();
    }

    public interface ICityContentListing
    {
        WorldCityConfig GetWorldCityConfig();

        string GetCityBackground();

        List<string> GetGameplayBackgrounds();

        List<string> GetLevels();

        string GetCityMiniature();

        List<string> GetLoadingScreens();
    }

    public interface IGeneralContentLoader
    {
        Coroutine LoadMiniatureScene(string cityId);
        IAssetLoadOperation<alsanor.spiritbubbles.foundation.SpineCharacterWrapper> LoadSpineCharacter(string characterId);
    }

    public interface ICityContentLoader
    {
        /// <summary>
        /// ICityContentLoader's Setup is awaited before its scene and level loads. Unload returns
        /// nothing, so there is nothing to wait on.
        /// </summary>
        Coroutine Setup();
        void Unload();

        Coroutine LoadCityScene(string sceneId);

        /// <summary>
        /// Level configs load by name as an async operation, while GetCityConfig returns the city
        /// config directly.
        /// </summary>
        IAssetLoadOperation<gameplay.config.LevelConfig> LoadLevelConfig(string levelName);

        city.config.CityConfig GetCityConfig();
    }
}
