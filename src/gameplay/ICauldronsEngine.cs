/*
 * Cauldron contract: signals each bubble that a cauldron collects.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ICauldronsEngine : IBaseEngine
    {
        Signal<BubbleData> BubbleCollectedSignal { get; }
    }
}
