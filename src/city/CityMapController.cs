using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Routes the map's level and building taps to their commands.
    /// </summary>
    public class CityMapController : BaseCommandController
    {
        protected override void OnPostConstruct()
        {
            throw new NotImplementedException("J11");
        }
    }
}
