/*
 * Fire objective contract: creates flammables and delimiters from lists of value objects, and
 * switches a flammable's lit state or a delimiter's open state. It signals when a bubble hits a
 * flammable.
 */
using System.Collections.Generic;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IFireObjectiveEngine : IBaseEngine
    {
        Signal<FireObjectiveFlammableData, BubbleData> FlammableHitByBubbleSignal { get; }

        void CreateFlammables(List<FireObjectiveEngine.CreateFlammableVO> flammables);
        void CreateDelimiters(List<FireObjectiveEngine.CreateDelimiterVO> delimiters);
        void ChangeFlammableLitStatus(FireObjectiveFlammableData flammable, bool isLit);
        void ChangeDelimiterOpenStatus(FireObjectiveDelimiterData delimiter, bool isOpen);
    }
}
