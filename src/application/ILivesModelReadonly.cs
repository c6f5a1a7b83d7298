/*
 * Read-only lives state: the current count, when the next life arrives, and whether extended lives
 * were bought.
 */
using System;

namespace alsanor.spiritbubbles.application
{
   public interface ILivesModelReadonly
   {
      int GetLives();
      DateTime GetNextIncrementTime();
      
      bool GetHasBoughtExtendedLives();
   }
}
