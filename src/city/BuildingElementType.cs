/*
 * Kinds of element that can appear on a building. ConstructionSite is 0 and so the default.
 */
namespace alsanor.spiritbubbles.city
{
   public enum BuildingElementType
   {
      ConstructionSite,
      BlockingConstructionSite,
      CrimeScene,
      TraderShop,
      ResourceProgressBar
   }
}
