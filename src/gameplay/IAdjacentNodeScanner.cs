using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
   /// <summary>
   /// Gives two radii, one for scanning adjacent nodes and one for collisions.
   /// </summary>
   public interface IAdjacentNodeScanner
   {
      float GetAdjacentNodeScanRadius();

      float GetCollisionRadius();
   }
}
