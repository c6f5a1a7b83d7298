/*
 * Pairs a bubble with its neighboring grid nodes. The list is null in a default struct.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
   public struct BubbleNeighborsVO
   {
      public gameplay.BubbleData bubble;
      public List<GridNodeData> neighbors;
   }
}
