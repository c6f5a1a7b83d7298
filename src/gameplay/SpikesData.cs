using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Data half of a spikes element, paired with SpikesBehaviour by SpikesEngine.
    /// </summary>
    public class SpikesData : BehaviourData<SpikesBehaviour>
    {
    }
}
