using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Starts the turbines whose clogging node is gone.
    /// </summary>
    public class UnclogTurbineCommand : BaseNoAllocCommand
    {
        [Inject] public ITurbineEngine _turbineEngine { private get; set; }

        /// <summary>
        /// A turbine destroyed in the same removal has left its node and stays as it is.
        /// </summary>
        public void Execute(List<TurbineData> turbines)
        {
            foreach (TurbineData turbine in turbines)
            {
                turbine.cloggingGridNode.cloggedTurbines.Remove(turbine);
                turbine.cloggingGridNode = null;
                if (turbine.connectedGridNode.turbines.Contains(turbine))

                {
                    _turbineEngine.Unclog(turbine);
                }
            }
        }
    }
}
