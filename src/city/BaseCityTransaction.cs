using System.Collections.Generic;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// One change to a city's progress, applied through CityModel.ModifyCity.
    /// </summary>
    public abstract class BaseCityTransaction
    {
        public abstract void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData);
    }
}
