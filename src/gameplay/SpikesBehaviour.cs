namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// View of a spikes element, paired with its SpikesData by the engine that creates it.
    /// </summary>
    public class SpikesBehaviour : DataBehaviour<SpikesData>
    {
    }
}
