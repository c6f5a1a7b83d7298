using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Pool of reusable turbine behaviours that TurbineEngine spawns and despawns.
    /// </summary>
    public class TurbinePool : BehaviourPool<TurbineBehaviour> {  }
}
