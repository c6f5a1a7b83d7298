/*
 * Enumerates game feature kinds with implicit values, from None at 0 to ForceTapSecondMonument at
 * 17. Inserting a member shifts the number of every member after it, for example Factories from 9
 * to 10.
 */
namespace alsanor.spiritbubbles.application
{
   public enum Deprecated_GameFeatureType
   {
      None,
      LaunchLevelFromMap,
      ResourceCollection,
      RemoveHingeBoost,
      ConstructionSites,
      MultipleTiers,
      Restaurants,
      Traders,
      Monuments,
      Factories,
      FireballBoost,
      BombRushBoost,
      PocketsIntroduction,
      BuildRestaurant,
      WorldHubAfterMonument,
      ChooseNextCity,
      NewCityNoResources,
      ForceTapSecondMonument
   }
}
