/*
 * Companion character animations, as for the cannon, with Spawn added at 4.
 */
namespace alsanor.spiritbubbles.gameplay
{
   public enum CompanionCharacterAnimation
   {
      Idle = 0,
      Cheer,
      Winning,
      Losing,
      Spawn
   }
}
