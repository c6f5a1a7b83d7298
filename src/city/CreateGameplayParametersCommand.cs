using System;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// The start parameters of one level tier of the current city.
    /// </summary>
    public class CreateGameplayParametersCommand : BaseCommand
    {
        public GameplayStartParameters Execute(TierPath tierPath, ShowMeButtonFlowTrackingData showMeButtonFlowTrackingData = null)
        {
            throw new NotImplementedException("J11");
        }
    }
}
