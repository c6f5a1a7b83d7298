/*
 * Physics and visuals for bubbles. The engine creates grid bubbles, shoots a bubble at an angle
 * from a start point, and drops or removes bubbles singly or in lists. It also reads back position
 * and rotation. Collisions come out as signals, one per kind of thing hit, with an extra signal
 * when a bubble reaches the top of the screen.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
   public interface IBubblesEngine : IBaseEngine
   {
      #region Signals
      
      /// <summary>
      /// Carries the same two bubbles as BubbleBubbleCollidesSignal. The Pre name marks it as the
      /// earlier of the pair.
      /// </summary>
      Signal<BubbleData, BubbleData> BubbleBubblePreCollidesSignal { get; }
      
      Signal<BubbleData, BubbleData> BubbleBubbleCollidesSignal { get; }

      Signal<BubbleData, IronBubbleData> BubbleIronBubbleCollidesSignal { get; }

      Signal<BubbleData, LiftingBalloonData> BubbleLiftingBalloonCollisionSignal { get; }
      
      /// <summary>
      /// Obstacle hits report the obstacle only as a ShotBubbleObstacleType, not as a data object.
      /// </summary>
      Signal<BubbleData, ShotBubbleObstacleType> BubbleObstacleCollidesSignal { get; }

      Signal<BubbleData> BubbleReachedScreenTopSignal { get; }
      #endregion

      void CreateBubble(BubblesEngine.GridBubbleVO gridBubble);
      /// <summary>
      /// Reapplies physics settings after a bubble's data changes.
      /// </summary>
      void UpdateBubblePhysicsConfiguration(BubbleData bubble);
      void RemoveBubbles(System.Collections.Generic.List<BubbleData> bubbles);
      void RemoveBubble(BubbleData bubbleData);
      void DropBubbles(System.Collections.Generic.List<BubbleData> droppingBubbles);
      void DropBubble(BubbleData droppingBubble);
      /// <summary>
      /// A shot only sets the launch. Later movement shows through position reads and the collision
      /// signals.
      /// </summary>
      void ShootBubble(BubbleData bubble, float angle, Vector3 startPosition);
      Vector2 GetBubblePosition(BubbleData bubble);
      Quaternion GetBubbleRotation(BubbleData bubble);
      void MakeBubbleCollisionDiscrete(BubbleData bubble);
      /// <summary>
      /// Checks whether the bubble has room in the given PowerUpSpawningDirection.
      /// </summary>
      bool CheckFreeSpace(BubbleData bubble, PowerUpSpawningDirection direction);
      void MakeBubbleFallThrough(BubbleData bubbleData);
      void AttachFireToBubble(BubbleData bubbleData);
      /// <summary>
      /// delay and shardsCount tune an explosion effect played at a position in the given color.
      /// </summary>
      void PlayExplosion(Vector2 position, BubbleColor color, float delay, int shardsCount);
   }
}
