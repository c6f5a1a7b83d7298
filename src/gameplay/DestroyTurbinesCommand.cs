/*
 * Each given turbine is taken off its connected node's turbines list and, if it has one, its
 * clogging node's cloggedTurbines list. The turbine engine then destroys it.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class DestroyTurbinesCommand : BaseNoAllocCommand
    {
        [Inject] public ITurbineEngine _turbineEngine { private get; set; }

        public void Execute(List<TurbineData> turbines)
        {
            foreach (TurbineData turbine in turbines)
            {
                turbine.connectedGridNode.turbines.Remove(turbine);
                // A turbine may lack a clogging node; this check skips that side.
                if (turbine.cloggingGridNode != null)
                {
                    turbine.cloggingGridNode.cloggedTurbines.Remove(turbine);
                }
                _turbineEngine.Destroy(turbine);
            }
        }
    }
}
