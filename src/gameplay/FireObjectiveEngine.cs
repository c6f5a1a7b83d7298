/*
 * Builds the scene objects of a fire level and keeps their looks in step with their data.
 * CreateFlammables and CreateDelimiters clone a prefab under the engine for each entry. Each clone
 * is placed from its config, paired with its data, and then shows the state already stored in that
 * data. Torch views report bubble contacts through their own signal. The engine subscribes to each
 * one and re-dispatches the hit as FlammableHitByBubbleSignal with the data objects, so listeners
 * never touch the views.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Places the torches and room delimiters of a fire level, shows their lit and open states and reports the
    /// bubbles that touch a torch.
    /// </summary>
    public class FireObjectiveEngine : BaseEngine, IFireObjectiveEngine
    {
        /// <summary>
        /// Pairs the data a torch starts with and the config that places it; CreateFlammables reads
        /// both.
        /// </summary>
        public struct CreateFlammableVO
        {
            public FireObjectiveFlammableData data;
            public TorchConfig config;
        }

        public struct CreateDelimiterVO
        {
            public FireObjectiveDelimiterData data;
            public TorchRoomDelimiterConfig config;
        }

        public FireObjectiveFlammableBehaviour flammablePrefab;
        public FireObjectiveDelimiterBehaviour delimiterPrefab;

        /// <summary>
        /// Carries data objects, not views, to whoever reacts to a torch being hit.
        /// </summary>
        public Signal<FireObjectiveFlammableData, BubbleData> FlammableHitByBubbleSignal { get; private set; }

        public FireObjectiveEngine()
        {
            FlammableHitByBubbleSignal = new Signal<FireObjectiveFlammableData, BubbleData>();
        }

        public void CreateFlammables(List<CreateFlammableVO> flammables)
        {
            foreach (CreateFlammableVO flammable in flammables)
            {
                // Parented under the engine, then moved into place by the config's transform.
                FireObjectiveFlammableBehaviour behaviour = Instantiate(flammablePrefab, transform);
                flammable.config.transform.ApplyTo(behaviour.transform);
                // Must come before the lit-state call below, which finds the view through the
                // data.
                AttachBehaviourToData(flammable.data, behaviour);
                // One listener is added per created torch.
                behaviour.bubbleEnteredSignal.AddListener(HandleBubbleEnteredFlammable);
                // Shows the lit state the data starts with; isLit itself is left unchanged.
                ChangeFlammableLitStatus(flammable.data, flammable.data.isLit);
            }
        }

        public void CreateDelimiters(List<CreateDelimiterVO> delimiters)
        {
            foreach (CreateDelimiterVO delimiter in delimiters)
            {
                FireObjectiveDelimiterBehaviour behaviour = Instantiate(delimiterPrefab, transform);
                delimiter.config.transform.ApplyTo(behaviour.transform);
                AttachBehaviourToData(delimiter.data, behaviour);
                ChangeDelimiterOpenStatus(delimiter.data, delimiter.data.isOpen);
            }
        }

        /// <summary>
        /// Only plays or stops the torch's particles, child systems included. Unlike
        /// ChangeDelimiterOpenStatus, it does not write isLit, so the data keeps whatever the
        /// caller stored.
        /// </summary>
        public void ChangeFlammableLitStatus(FireObjectiveFlammableData flammable, bool isLit)
        {
            ParticleSystem fire = GetBehaviourFromData<FireObjectiveFlammableBehaviour>(flammable).fireParticles;
            if (isLit)
            {
                fire.Play(true);
            }
            else
            {
                // Stopping with children stops emission; particles already out play to their end.
                fire.Stop(true);
            }
        }

        /// <summary>
        /// An open delimiter is taken away, so shots pass into the next room.
        /// </summary>
        public void ChangeDelimiterOpenStatus(FireObjectiveDelimiterData delimiter, bool isOpen)
        {
            // Stores the new state in the data before hiding or showing the view.
            delimiter.isOpen = isOpen;
            // Open hides the delimiter object and closed shows it: isOpen true gives
            // SetActive(false).
            GetBehaviourFromData<FireObjectiveDelimiterBehaviour>(delimiter).gameObject.SetActive(!isOpen);
        }

        private void HandleBubbleEnteredFlammable(FireObjectiveFlammableBehaviour flammable, BubbleBehaviour bubble)
        {
            // The view raises this only for bubbles that carry data, so bubble.data is set here.
            FlammableHitByBubbleSignal.Dispatch(flammable.data, bubble.data);
        }
    }
}
