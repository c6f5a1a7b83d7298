/*
 * Boost kinds. None is 0 and the default, so RemoveHinge, Fireball and BombRush are 1 to 3.
 */
namespace alsanor.spiritbubbles.gameplay
{
   public enum BoostType
   {
      None = 0,
      RemoveHinge,
      Fireball,
      BombRush
   }
}
