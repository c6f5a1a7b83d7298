/*
 * Serializable listing of the game's content, stored in a ScriptableObject asset. Each city entry
 * holds ids for its background, gameplay backgrounds, levels, loading screens and miniature, plus
 * its WorldCityConfig. The top-level listing holds the cities and the spine character ids. Getters
 * return the stored lists themselves, so a caller's changes alter the listing.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class CityContentListing : ICityContentListing
    {
        public List<string> gameplayBackgroundIds = new List<string>();
        public List<string> levels = new List<string>();
        public List<string> loadingScreenIds = new List<string>();

        public WorldCityConfig worldCityConfig;

        public string cityBackgroundId;

        public string cityMiniatureId;

        public WorldCityConfig GetWorldCityConfig()
        {
            return this.worldCityConfig;
        }

        public string GetCityBackground()
        {
            return cityBackgroundId;
        }

        public List<string> GetGameplayBackgrounds()
        {
            return gameplayBackgroundIds;
        }

        public List<string> GetLoadingScreens()
        {
            return loadingScreenIds;
        }

        public List<string> GetLevels()
        {
            return levels;
        }

        public string GetCityMiniature()
        {
            return cityMiniatureId;
        }
    }

    [System.Serializable]
    public class ContentListing : IContentListing
    {
        public List<CityContentListing> cities = new List<CityContentListing>();
        public List<string> spineCharacters = new List<string>();
        
        public List<ICityContentListing> ListCityContent()
        {
            // Builds a new list on each call that holds the same city objects, so reordering it
            // leaves cities unchanged.
            return cities.ConvertAll<ICityContentListing>(c => c);
        }

        public List<string> ListSpineCharacters()
        {
            return spineCharacters;
        }
    }

    /// <summary>
    /// Holding the listing in a ScriptableObject lets Unity store it as an asset.
    /// </summary>
    public class ContentListingWrapper : ScriptableObject
    {
        public ContentListing contentListing;
    }
}
