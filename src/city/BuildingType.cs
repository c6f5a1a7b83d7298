/*
 * Building kinds. None is 0 and the default, so Factory through Roadblock are 1 to 5.
 */
namespace alsanor.spiritbubbles.city
{
   public enum BuildingType
   {
      None = 0,
      Factory,
      Monument,
      Restaurant,
      Trader,
      Roadblock
   }
}
