/*
 * Cannon character animation states. Idle is 0 and the default.
 */
namespace alsanor.spiritbubbles.gameplay
{
   public enum CannonCharacterAnimation
   {
      Idle = 0,
      Cheer,
      Winning,
      Losing
   }
}
