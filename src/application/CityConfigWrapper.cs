using UnityEngine;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Asset of a city's config bundle that carries the CityConfig.
    /// </summary>
    public class CityConfigWrapper : ScriptableObject
    {
        public CityConfig config;
    }
}
