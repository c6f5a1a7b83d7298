using System;
using System.Collections;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Moves a built factory's stock into the city's resources; netResources tells what came in.
    /// </summary>
    public class CollectFactoryResourcesCommand : BaseCityTransactionAsyncCommand
    {
        protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath)
        {
            throw new NotImplementedException("J12");
        }

        protected override string GetTransactionNameForTracking()
        {
            throw new NotImplementedException("J12");
        }
    }
}
