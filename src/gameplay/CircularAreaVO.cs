/*
 * Circle given by a 2D center and radius. The default is a zero circle at the origin.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
   public struct CircularAreaVO
   {
      public Vector2 center;
      public float radius;
   }
}
