using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
    public class GameplaySignals
    {
        /// <summary>
        /// Dispatched after GameplayStateModel is rebuilt at the end of a gameplay state change.
        /// </summary>
        public readonly Signal gameplayStateChangedSignal = new Signal();

        /// <summary>
        /// Dispatched after the objective progress changes.
        /// </summary>
        public readonly Signal objectiveStateChangedSignal = new Signal();
    }
}
