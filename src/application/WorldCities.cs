/*
 * Describes each city's place in the world and answers lookups over the content listing's cities.
 * A city's world config holds its index, id, localization key, CI-only flag, companion and level
 * node count. WorldCitiesContentHelper queries the listing on each call instead of caching, so it
 * always reflects the current listing. Lookups by index or id return the first match, or null when
 * none matches.
 */
using System;
using System.Collections.Generic;


namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class WorldCityConfig
    {
        public int cityIndex;

        public string cityId;
        
        public string cityLocaKey;

        public bool ciOnly;

        public string companionId;

        /// <summary>
        /// Defaults to 99 level nodes when the data leaves it unset.
        /// </summary>
        public int levelNodeCount = 99;
    }

    public class WorldCitiesContentHelper
    {
        readonly IContentListing _contentListing;

        public WorldCitiesContentHelper(IContentListing contentListing)
        {
            _contentListing = contentListing;
        }

        public List<int> GetCityIndices()
        {
            // Indices come in listing order, not sorted.
            return _contentListing.ListCityContent().ConvertAll(city => city.GetWorldCityConfig().cityIndex);
        }

        public List<string> GetCityIds()
        {
            return _contentListing.ListCityContent().ConvertAll(city => city.GetWorldCityConfig().cityId);
        }

        /// <summary>
        /// A copy of the listing sorted by cityIndex, so the listing itself keeps its order.
        /// </summary>
        public List<ICityContentListing> GetCitiesInOrderOfIndex()
        {
            var cities = new List<ICityContentListing>(_contentListing.ListCityContent());
            cities.Sort((a, b) => a.GetWorldCityConfig().cityIndex.CompareTo(b.GetWorldCityConfig().cityIndex));
            return cities;
        }

        public ICityContentListing GetCityContentForIndex(int cityIndex)
        {
            // Find returns the first match, or null when no city has that index.
            return _contentListing.ListCityContent().Find(c => c.GetWorldCityConfig().cityIndex == cityIndex);
        }

        public ICityContentListing GetCityContentForId(string cityId)
        {
            return _contentListing.ListCityContent().Find(c => c.GetWorldCityConfig().cityId == cityId);
        }

        public bool IsLastCity(int city)
        {
            var cities = _contentListing.ListCityContent();
            foreach (var aCity in cities)
            {
                var cityConfig = aCity.GetWorldCityConfig();
                // CI-only cities are ignored, e.g. with cities 1, 2 and 3 where 3 is CI-only,
                // IsLastCity(2) is true.
                if (cityConfig.ciOnly == false && cityConfig.cityIndex > city)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
