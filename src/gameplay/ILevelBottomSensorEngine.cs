/*
 * Gives each kind of level element the bottom sensor reports its own typed signal, so a listener
 * subscribes only to the kinds it handles.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// One signal per kind of element that reaches the bottom of the level.
    /// </summary>
    public interface ILevelBottomSensorEngine : IBaseEngine
    {
        Signal<SpikesData> SpikesTriggerSignal { get; }
        Signal<BouncerData> BouncerTriggerSignal { get; }
        Signal<StringBouncerData> StringBouncerTriggerSignal { get; }
        /// <summary>
        /// Connections between string bouncers are reported separately from the bouncers
        /// themselves.
        /// </summary>
        Signal<StringBouncerConnectionData> StringBouncerConnectionTriggerSignal { get; }
        /// <summary>
        /// All grid nodes share this one signal, whatever they hold.
        /// </summary>
        Signal<GridNodeData> GridNodeTriggerSignal { get; }
        Signal<FireObjectiveFlammableData> FlammableTriggerSignal { get; }
        Signal<FireObjectiveDelimiterData> DelimiterTriggerSignal { get; }
        Signal<MineCartWaypointData> MineCartWaypointTriggerSignal { get; }
        Signal<ObjectiveBalloonData> ObjectiveBalloonTriggerSignal { get; }
        Signal<IronMagnetData> IronMagnetTriggerSignal { get; }
    }
}
