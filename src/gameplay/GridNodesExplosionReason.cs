/*
 * Reasons a group of grid nodes exploded. The first two members carry Obsolete, so any use draws a
 * compiler warning. They still hold their slots: FallingBubbleExpired is 0 and
 * ShotBubbleRanOutOfLives is 1.
 */
using System;
namespace alsanor.spiritbubbles.gameplay
{
   public enum GridNodesExplosionReason
   {
      [Obsolete("No longer in use!")]
      FallingBubbleExpired = 0,
      
      [Obsolete("No longer in use, use Ice system. Bubbles now lose lives in BubblesEngine.ResolveCollisionTime(IceBlock iceBlock) if the fall down position isn't free.")]
      ShotBubbleRanOutOfLives,
      
      /// <summary>
      /// Values continue implicitly, from ShotToGrid at 2 up to IntersectionOnSnapToGrid at 11.
      /// </summary>
      ShotToGrid,
      GridOrFallingToGrid,
      FireObjectiveRoomCleared,
      ObjectiveObstacleCleared,
      PowerUp,
      ShotToSpikes,
      GridOrFallingToSpikes,
      Boost,
      TurbineFire,
      IntersectionOnSnapToGrid
   }
   
}
