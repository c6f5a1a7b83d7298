/*
 * Speaking characters. None is 0 and the default, so Pelican, Crocodile and Raccoon are 1 to 3.
 */
namespace alsanor.spiritbubbles.application
{
   public enum CharacterType
   {
      None = 0,
      Pelican,
      Crocodile,
      Raccoon
   }
}
