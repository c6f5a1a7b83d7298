using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Handles the city HUD: the CitySignals.fromUI buttons and the back key.
    /// </summary>
    public class CityUIController : BaseCommandController
    {
        protected override void OnPostConstruct()
        {
            throw new NotImplementedException("J10");
        }
    }
}
