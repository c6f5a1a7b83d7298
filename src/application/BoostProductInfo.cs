/*
 * Pairs a boost type with its unlock flag and unlock level. As a struct, it is copied on
 * assignment.
 */
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
   public struct BoostProductInfo
   {
      public BoostType boostType;
      public bool isUnlocked;
      public int unlockLevel;
   }
}
