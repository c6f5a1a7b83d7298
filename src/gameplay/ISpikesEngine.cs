/*
 * Spikes contract: its one member creates spikes from a value object.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ISpikesEngine : IBaseEngine
    {
        void CreateSpikes(SpikesEngine.CreateSpikesVO spikes);
    }
}
