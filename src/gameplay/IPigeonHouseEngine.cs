/*
 * Declares what the game can ask of the pigeon and its houses: placing a house at a grid cell,
 * destroying a house or its joints, flying the pigeon between houses or off screen, and playing
 * the hinge throw. The throw point comes back through ThrowHingeSignal, and the methods that
 * return a Coroutine let a caller wait for the action to end.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IPigeonHouseEngine : IBaseEngine
    {
        /// <summary>
        /// The world point the pigeon throws a hinge from, dispatched on the throw animation event.
        /// </summary>
        Signal<Vector2> ThrowHingeSignal { get; }

        void SetupCharacter(SpineCharacterWrapper character);
        void CreateHouse(PigeonHouseData house, int gridX, int gridY);
        Vector2 GetHousePosition(PigeonHouseData house);
        Coroutine DestroyHouse(PigeonHouseData house);
        void DestroyJoints(PigeonHouseData house, PigeonHouseBubblePosition position);
        void ActivatePigeonIdleAnimations(PigeonHouseData house);
        Coroutine FlyPigeonToNextHouse(PigeonHouseData house);
        void FlyPigeonOutOfTheScreen();
        void PlayThrowHingeAnimation(bool isThrowingLeft);
    }
}
