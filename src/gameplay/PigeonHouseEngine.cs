using System;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Creates the pigeon houses on their support bubbles and plays the pigeon's flights.
    /// </summary>
    public class PigeonHouseEngine : BaseEngine, IPigeonHouseEngine
    {
        public Signal<Vector2> ThrowHingeSignal { get; private set; }

        public PigeonHouseEngine()
        {
            ThrowHingeSignal = new Signal<Vector2>();
        }

        public void CreateHouse(PigeonHouseData house, int gridX, int gridY)
        {
            throw new NotImplementedException("J24");
        }

        public Vector2 GetHousePosition(PigeonHouseData house)
        {
            throw new NotImplementedException("J24");
        }

        public Coroutine DestroyHouse(PigeonHouseData house)
        {
            throw new NotImplementedException("J24");
        }

        public void DestroyJoints(PigeonHouseData house, PigeonHouseBubblePosition position)
        {
            throw new NotImplementedException("J24");
        }

        public void ActivatePigeonIdleAnimations(PigeonHouseData house)
        {
            throw new NotImplementedException("J24");
        }

        public Coroutine FlyPigeonToNextHouse(PigeonHouseData house)
        {
            throw new NotImplementedException("J24");
        }

        public void FlyPigeonOutOfTheScreen()
        {
            throw new NotImplementedException("J24");
        }

        public void PlayThrowHingeAnimation(bool isThrowingLeft)
        {
            throw new NotImplementedException("J24");
        }
    }
}
