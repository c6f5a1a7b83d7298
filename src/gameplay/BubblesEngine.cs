using System;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Creates, shoots, drops and removes the bubbles, and reports their collisions.
    /// </summary>
    public class BubblesEngine : BaseEngine, IBubblesEngine
    {
        public struct GridBubbleVO
        {
            public BubbleData bubble;
            public int gridX;
            public int gridY;
        }

        public Signal<BubbleData, BubbleData> BubbleBubblePreCollidesSignal { get; private set; }
        public Signal<BubbleData, BubbleData> BubbleBubbleCollidesSignal { get; private set; }
        public Signal<BubbleData, LiftingBalloonData> BubbleLiftingBalloonCollisionSignal { get; private set; }
        public Signal<BubbleData, ShotBubbleObstacleType> BubbleObstacleCollidesSignal { get; private set; }

        public BubblesEngine()
        {
            BubbleBubblePreCollidesSignal = new Signal<BubbleData, BubbleData>();
            BubbleBubbleCollidesSignal = new Signal<BubbleData, BubbleData>();
            BubbleLiftingBalloonCollisionSignal = new Signal<BubbleData, LiftingBalloonData>();
            BubbleObstacleCollidesSignal = new Signal<BubbleData, ShotBubbleObstacleType>();
        }

        public void CreateBubble(GridBubbleVO gridBubble)
        {
            throw new NotImplementedException("J21");
        }

        public void UpdateBubblePhysicsConfiguration(BubbleData bubble)
        {
            throw new NotImplementedException("J23");
        }

        public void RemoveBubbles(List<BubbleData> bubbles)
        {
            throw new NotImplementedException("J23");
        }

        public void RemoveBubble(BubbleData bubbleData)
        {
            throw new NotImplementedException("J23");
        }

        public void DropBubbles(List<BubbleData> droppingBubbles)
        {
            throw new NotImplementedException("J23");
        }

        public void DropBubble(BubbleData droppingBubble)
        {
            throw new NotImplementedException("J23");
        }

        public void ShootBubble(BubbleData bubble, float angle, Vector3 startPosition)
        {
            throw new NotImplementedException("J22");
        }

        public Vector2 GetBubblePosition(BubbleData bubble)
        {
            return GetBehaviourFromData<BubbleBehaviour>(bubble).transform.position;
        }

        public Quaternion GetBubbleRotation(BubbleData bubble)
        {
            return GetBehaviourFromData<BubbleBehaviour>(bubble).transform.rotation;
        }

        public void MakeBubbleCollisionDiscrete(BubbleData bubble)
        {
            throw new NotImplementedException("J22");
        }

        public bool CheckFreeSpace(BubbleData bubble, PowerUpSpawningDirection direction)
        {
            throw new NotImplementedException("J26");
        }

        public void MakeBubbleFallThrough(BubbleData bubbleData)
        {
            throw new NotImplementedException("J23");
        }

        public void AttachFireToBubble(BubbleData bubbleData)
        {
            throw new NotImplementedException("J24");
        }
    }
}
