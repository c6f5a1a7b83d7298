/*
 * Supplies the list of currently active iron magnets.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IActiveMagnetsProvider
    {
        List<IronMagnetBehaviour> ActiveMagnets { get; }
    }
}
