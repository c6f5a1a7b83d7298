using Alsanor.Signals;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The bus between the gameplay UI scene and the game: toUI is listened to by the UI, fromUI by
    /// the game. readonly keeps every listener attached to the same signal objects.
    /// </summary>
    public class GameplayUISignals
    {
        public readonly ToUI toUI = new ToUI();
        public readonly FromUI fromUI = new FromUI();

        public class ToUI
        {
            public Signal<bool> setPauseButtonEnabled = new Signal<bool>();
            public Signal<ResourceCollection> updateGatheredResources = new Signal<ResourceCollection>();

            /// <summary>
            /// Objective type, progress and goal.
            /// </summary>
            public Signal<ObjectiveType, int, int> updateObjectiveProgress = new Signal<ObjectiveType, int, int>();

            public Signal<BoostType> unlockBoostButton = new Signal<BoostType>();
            public Signal<BoostType, bool> setBoostButtonActiveMode = new Signal<BoostType, bool>();
            public Signal<bool> setNoTapTargetsMessageEnabled = new Signal<bool>();
        }

        public class FromUI
        {
            public Signal<BoostType> boostButtonPressed = new Signal<BoostType>();
            public Signal skipButtonDown = new Signal();
            public Signal beatLevel = new Signal();
            public Signal loseLevel = new Signal();
        }
    }
}
