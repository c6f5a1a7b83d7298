/*
 * Part of a building the user selected. Building is 0 and so the default.
 */
namespace alsanor.spiritbubbles.city
{
   public enum BuildingSelectionType
   {
      Building,
      UpgradeButton
   }
}
