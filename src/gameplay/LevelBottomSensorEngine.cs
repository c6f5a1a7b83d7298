/*
 * Classifies colliders entering the level-bottom trigger by tag, and rebroadcasts the matching
 * behaviour's data on one of ten typed signals. The constructor creates every signal, so listeners
 * such as LevelBottomSensorController can subscribe as soon as the engine exists. OnTriggerEnter2D
 * tests tags in a fixed order and takes the first match. Any collider whose tag TagsHelper counts
 * as connectable to the grid is handled last, as a grid node. The only fields are the signals, so
 * each contact is dispatched on its own.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class LevelBottomSensorEngine : BaseEngine, ILevelBottomSensorEngine
    {
        /// <summary>
        /// Every signal exists from construction onward, and the setters are private, so listeners
        /// always subscribe to these same instances.
        /// </summary>
        public LevelBottomSensorEngine()
        {
            SpikesTriggerSignal = new Signal<SpikesData>();
            BouncerTriggerSignal = new Signal<BouncerData>();
            StringBouncerTriggerSignal = new Signal<StringBouncerData>();
            StringBouncerConnectionTriggerSignal = new Signal<StringBouncerConnectionData>();
            GridNodeTriggerSignal = new Signal<GridNodeData>();
            FlammableTriggerSignal = new Signal<FireObjectiveFlammableData>();
            DelimiterTriggerSignal = new Signal<FireObjectiveDelimiterData>();
            MineCartWaypointTriggerSignal = new Signal<MineCartWaypointData>();
            ObjectiveBalloonTriggerSignal = new Signal<ObjectiveBalloonData>();
            IronMagnetTriggerSignal = new Signal<IronMagnetData>();
        }

        public Signal<SpikesData> SpikesTriggerSignal { get; private set; }

        public Signal<BouncerData> BouncerTriggerSignal { get; private set; }

        public Signal<StringBouncerData> StringBouncerTriggerSignal { get; private set; }

        public Signal<StringBouncerConnectionData> StringBouncerConnectionTriggerSignal { get; private set; }

        public Signal<GridNodeData> GridNodeTriggerSignal { get; private set; }

        public Signal<FireObjectiveFlammableData> FlammableTriggerSignal { get; private set; }

        public Signal<FireObjectiveDelimiterData> DelimiterTriggerSignal { get; private set; }

        public Signal<MineCartWaypointData> MineCartWaypointTriggerSignal { get; private set; }

        public Signal<ObjectiveBalloonData> ObjectiveBalloonTriggerSignal { get; private set; }

        public Signal<IronMagnetData> IronMagnetTriggerSignal { get; private set; }

        public void OnTriggerEnter2D(Collider2D otherCollider)
        {
            // The spike, flammable, delimiter, waypoint, magnet and grid branches read data
            // straight from GetComponent. A collider with one of those tags is therefore expected
            // to carry the matching behaviour.
            if (otherCollider.CompareTag(Tags.SPIKE))
            {
                SpikesBehaviour spikesBehaviour = otherCollider.GetComponent<SpikesBehaviour>();
                SpikesTriggerSignal.Dispatch(spikesBehaviour.data);
            }
            else if (otherCollider.CompareTag(Tags.BOUNCER))
            {
                // One bouncer-tagged collider may carry any of the three bouncer components. Each
                // component present dispatches its own signal, so a single contact can fire up to
                // three.
                BouncerBehaviour bouncerBehaviour = otherCollider.GetComponent<BouncerBehaviour>();
                if (bouncerBehaviour)
                {
                    BouncerTriggerSignal.Dispatch(bouncerBehaviour.data);
                }
                StringBouncerBehaviour stringBouncerBehaviour = otherCollider.GetComponent<StringBouncerBehaviour>();
                if (stringBouncerBehaviour)
                {
                    StringBouncerTriggerSignal.Dispatch(stringBouncerBehaviour.data);
                }
                StringBouncerConnectionBehaviour stringBouncerConnectionBehaviour = otherCollider.GetComponent<StringBouncerConnectionBehaviour>();
                // A string bouncer connection is reported only once its data has been set.
                if (stringBouncerConnectionBehaviour &&
                    stringBouncerConnectionBehaviour.data != null)
                {
                    StringBouncerConnectionTriggerSignal.Dispatch(stringBouncerConnectionBehaviour.data);
                }
            }
            else if (otherCollider.CompareTag(Tags.FLAMMABLE))
            {
                FireObjectiveFlammableBehaviour flammableBehaviour = otherCollider.GetComponent<FireObjectiveFlammableBehaviour>();
                FlammableTriggerSignal.Dispatch(flammableBehaviour.data);
            }
            else if (otherCollider.CompareTag(Tags.DELIMITER))
            {
                FireObjectiveDelimiterBehaviour delimiterBehaviour = otherCollider.GetComponent<FireObjectiveDelimiterBehaviour>();
                DelimiterTriggerSignal.Dispatch(delimiterBehaviour.data);
            }
            else if (otherCollider.CompareTag(Tags.MINE_CART_WAYPOINT))
            {
                MineCartWaypointBehaviour mineCartWaypointBehaviour = otherCollider.GetComponent<MineCartWaypointBehaviour>();
                MineCartWaypointTriggerSignal.Dispatch(mineCartWaypointBehaviour.data);
            }
            else if (otherCollider.CompareTag(Tags.OBJECTIVE_BALLOON))
            {
                ObjectiveBalloonBehaviour balloonBehaviour = otherCollider.GetComponent<ObjectiveBalloonBehaviour>();
                // The collider may belong to the balloon itself or to its bottom part, which
                // refers back to its balloon. The dispatch runs only if either route yields a
                // balloon.
                if (balloonBehaviour == null)
                {
                    ObjectiveBalloonBottomBehaviour balloonBottomBehaviour = otherCollider.GetComponent<ObjectiveBalloonBottomBehaviour>();
                    balloonBehaviour = balloonBottomBehaviour.balloonBehaviour;
                }
                if (balloonBehaviour != null)
                {
                    ObjectiveBalloonTriggerSignal.Dispatch(balloonBehaviour.data);
                }
            }
            else if (otherCollider.CompareTag(Tags.IRON_MAGNET))
            {
                IronMagnetBehaviour ironMagnetBehaviour = otherCollider.GetComponent<IronMagnetBehaviour>();
                IronMagnetTriggerSignal.Dispatch(ironMagnetBehaviour.data);
            }
            else if (TagsHelper.IsConnectableToGrid(otherCollider.tag))
            {
                // Checked last, so a collider whose tag matched an earlier branch is never treated
                // as a grid node. Colliders that match no branch are ignored.
                GridNodeBehaviour gridNodeBehaviour = otherCollider.GetComponent<GridNodeBehaviour>();
                GridNodeTriggerSignal.Dispatch(gridNodeBehaviour.data);
            }
        }
    }
}
