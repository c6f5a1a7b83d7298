/*
 * Names the tutorials and records which tutorial runs for each city situation.
 * GetCityNodeTutorials links a node path and a trigger to a tutorial name and the command type
 * that runs it. GetCityOnDemandTutorials links a city number and a trigger that no config covers
 * in the same way. Each call builds and returns a new list.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The names are public static strings whose values equal their field names, so
    /// StringConstantsHelper.AssertThatMatchingFieldExists can confirm that a given name belongs to
    /// this class.
    /// </summary>
    public static class Tutorials
    {
        // Name your tutorials here
        public static readonly string LAUNCH_LEVEL_FROM_MAP = "LAUNCH_LEVEL_FROM_MAP";
        public static readonly string RESOURCE_COLLECTION = "RESOURCE_COLLECTION";
        public static readonly string CONSTRUCTION_SITES_AND_TIERS = "CONSTRUCTION_SITES_AND_TIERS";
        public static readonly string BUILD_RESTAURANT = "BUILD_RESTAURANT";
        public static readonly string MONUMENTS = "MONUMENTS";
        public static readonly string POCKETS_INTRO = "POCKETS_INTRO";
        public static readonly string FACTORIES = "FACTORIES";
        public static readonly string TRADERS = "TRADERS";
        public static readonly string FORCE_TAP_SECOND_MONUMENT = "FORCE_TAP_SECOND_MONUMENT";
        public static readonly string DAILY_CHALLENGE_INTRO = "DAILY_CHALLENGE_INTRO";
        public static readonly string WORLDHUB_AFTER_MONUMENT = "WORLDHUB_AFTER_MONUMENT";
        public static readonly string CHOOSE_NEXT_CITY = "CHOOSE_NEXT_CITY";
        public static readonly string MONUMENT_NOT_ENOUGH_RESOURCES = "MONUMENT_NOT_ENOUGH_RESOURCES";
        public static readonly string NEW_CITY_NO_RESOURCES = "NEW_CITY_NO_RESOURCES";

        /// <summary>
        /// Entries are distinguished by node path plus trigger. Node (1, 1, 9) has two tutorials,
        /// one on BuildingUnlocked and one on BuildingHasEnoughBuilders, and node (1, 1, 11)
        /// likewise pairs LevelUnlocked with BuildingUnlocked.
        /// </summary>
        public static List<CityNodeTutorial> GetCityNodeTutorials()
        {
            // Each entry holds a node path, the trigger that starts it, the tutorial name, and the
            // command type to run. The entries are in ascending node order.
            var cityNodeTutorials = new List<CityNodeTutorial>()
            {
                // Testlevel
                new CityNodeTutorial(new NodePath(1, 1, 1), CityNodeTutorial.Trigger.LevelUnlocked, LAUNCH_LEVEL_FROM_MAP, typeof(LaunchLevelFromMapTutorialCommand)),

                // After testlevel
                new CityNodeTutorial(new NodePath(1, 1, 7), CityNodeTutorial.Trigger.LevelUnlocked, RESOURCE_COLLECTION, typeof(ResourceCollectionTutorialCommand)),

                // Wharf
                new CityNodeTutorial(new NodePath(1, 1, 9), CityNodeTutorial.Trigger.BuildingUnlocked, CONSTRUCTION_SITES_AND_TIERS, typeof(ConstructionSitesAndMultipleTiersTutorialCommand)),
                new CityNodeTutorial(new NodePath(1, 1, 9), CityNodeTutorial.Trigger.BuildingHasEnoughBuilders, BUILD_RESTAURANT, typeof(BuildRestaurantTutorialCommand)),

                // Monuments
                new CityNodeTutorial(new NodePath(1, 1, 10), CityNodeTutorial.Trigger.BuildingUnlocked, MONUMENTS, typeof(MonumentsTutorialCommand)),

                // Pockets
                new CityNodeTutorial(new NodePath(1, 1, 11), CityNodeTutorial.Trigger.LevelUnlocked, POCKETS_INTRO, typeof(PocketsIntroductionTutorialCommand)),
                new CityNodeTutorial(new NodePath(1, 1, 11), CityNodeTutorial.Trigger.BuildingUnlocked, FACTORIES, typeof(FactoriesTutorialCommand)),
                new CityNodeTutorial(new NodePath(1, 1, 19), CityNodeTutorial.Trigger.BuildingUnlocked, TRADERS, typeof(TradersTutorialCommand)),
                new CityNodeTutorial(new NodePath(1, 1, 20), CityNodeTutorial.Trigger.BuildingUnlocked, FORCE_TAP_SECOND_MONUMENT, typeof(ForceTapSecondMonumentTutorialCommand)),
                new CityNodeTutorial(new NodePath(1, 1, 24), CityNodeTutorial.Trigger.LevelUnlocked, DAILY_CHALLENGE_INTRO, typeof(DailyChallengeIntroTutorialCommand)),

                new CityNodeTutorial(new NodePath(1, 1, 81), CityNodeTutorial.Trigger.LevelUnlocked, WORLDHUB_AFTER_MONUMENT, typeof(WorldHubAfterMonumentTutorialCommand)),
                new CityNodeTutorial(new NodePath(2, 1, 1), CityNodeTutorial.Trigger.LevelUnlocked, NEW_CITY_NO_RESOURCES, typeof(NewCityNoResourceTutorialCommand)),
            };

            // The list is created fresh on each call, so a caller may change it without affecting
            // later calls.
            return cityNodeTutorials;
        }

        /// <summary>
        /// On-demand tutorials are keyed by city number instead of node path, because they react to
        /// game situations such as too few resources for a monument.
        /// </summary>
        public static List<CityOnDemandTutorial> GetCityOnDemandTutorials()
        {
            // These are the tutorials for situations that are not related to a config.
            // Like if the player does not have enough resources for the monument.
            var cityOnDemandTutorials = new List<CityOnDemandTutorial>()
            {
                new CityOnDemandTutorial(cityNumber: 1, CityOnDemandTutorial.Trigger.NotEnoughResourcesForMonument, MONUMENT_NOT_ENOUGH_RESOURCES, typeof(MonumentNotEnoughResourcesTutorialCommand)),
            };

            // Like the node list, this list is new on every call.
            return cityOnDemandTutorials;
        }

        [Conditional("SPIRIT_BUBBLES_CI")]
        private static void CI_SanityCheckCommandTypesInheritance(List<BaseCityTutorial> tutorials)
        {
            foreach (BaseCityTutorial tutorial in tutorials)
            {
                if (typeof(BaseTutorialCommand).IsAssignableFrom(tutorial.commandType) == false)
                {
                    throw new UnityException("City tutorial commands must inherit from BaseTutorialCommand, this doesn't: " + tutorial.commandType);
                }

            }
        }

        [Conditional("SPIRIT_BUBBLES_CI")]
        public static void CI_SanityCheckIfTutorialExists(string tutorial)
        {
        }
    }
}
