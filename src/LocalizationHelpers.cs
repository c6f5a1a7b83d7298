/*
 * Maps gameplay and city enums to localized strings by choosing a localization key for each value
 * and formatting it through L. Objective, boost and factory lookups throw UnityException for a
 * value without a case. Building and city-teaser lookups log an error and return an empty string
 * instead. A new enum member needs a case in every switch that covers its enum.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.gameplay.config;
using UnityEngine;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles
{
    public static class LocalizationHelpers
    {
        /// <summary>
        /// Teaser keys by city index. Only cities 3 and 4 have entries, though
        /// ShouldCityHaveTeaserText accepts every index from 3 up.
        /// </summary>
        public static Dictionary<int, string> CITY_TEASER_KEYS = new Dictionary<int, string> {
            {3, LocaKeys.CITY03_next_city_teaser},
            {4, LocaKeys.CITY04_next_city_teaser}
        };

        /// <summary>
        /// Each of the six handled objective types has its own verb key.
        /// </summary>
        public static string GetObjectiveVerb(ObjectiveType objectiveType)
        {
            switch (objectiveType)
            {
                case ObjectiveType.GoldenHinges:
                    return L.Format(LocaKeys.GAMEPLAY_objective_dialog_hinges_verb);
                case ObjectiveType.Balloon:
                    return L.Format(LocaKeys.GAMEPLAY_objective_dialog_balloon_verb);
                case ObjectiveType.Collectibles:
                    return L.Format(LocaKeys.GAMEPLAY_objective_dialog_collectibles_verb);
                case ObjectiveType.Fire:
                    return L.Format(LocaKeys.GAMEPLAY_objective_dialog_fire_verb);
                case ObjectiveType.MineCart:
                    return L.Format(LocaKeys.GAMEPLAY_objective_dialog_mine_cart_verb);
                case ObjectiveType.PigeonHouse:
                    return L.Format(LocaKeys.GAMEPLAY_objective_dialog_pigeon_house_verb);
            }
            throw new UnityException("No known localization for the objective verb of " + objectiveType);
        }

        /// <summary>
        /// Counted objectives pass amount as the format argument to the shared GENERAL_x_label key.
        /// For example, GoldenHinges with 5 formats that key with 5. Balloon has no count text and
        /// yields an empty string.
        /// </summary>
        public static string GetObjectiveGoal(ObjectiveType objectiveType, int amount)
        {
            switch (objectiveType)
            {
                case ObjectiveType.GoldenHinges:
                case ObjectiveType.Collectibles:
                case ObjectiveType.Fire:
                case ObjectiveType.MineCart:
                case ObjectiveType.PigeonHouse:
                    return L.Format(LocaKeys.GENERAL_x_label, amount);
                case ObjectiveType.Balloon:
                    return string.Empty;
            }
            throw new UnityException("No known localization for the objective goal of " + objectiveType);
        }

        /// <summary>
        /// Factory, monument, restaurant and roadblock buildings use their identifier from the city
        /// model directly as the localization key. The trader has one fixed name key, and other
        /// types log an error and return empty.
        /// </summary>
        public static string GetBuildingName(CityModel cityModel, NodePath nodePath)
        {
            BuildingType buildingType = cityModel.GetBuildingType(nodePath);
            switch (buildingType)
            {
                case BuildingType.Factory:
                case BuildingType.Monument:
                case BuildingType.Restaurant:
                case BuildingType.Roadblock:
                    return L.Format(cityModel.GetBuildingIdentifier(nodePath));
                case BuildingType.Trader:
                    return L.Format(LocaKeys.CITY_trader_name);
            }
            SBDebug.LogError("Trying to get localization of building for " + buildingType + " in nodepath: " + nodePath.ToString());
            return string.Empty;
        }

        /// <summary>
        /// Only restaurant, trader and roadblock have an already-built text; any other type logs an
        /// error and returns empty.
        /// </summary>
        public static string GetAlreadyBuiltText(BuildingType buildingType)
        {
            switch (buildingType)
            {
                case BuildingType.Restaurant:
                    return L.Format(LocaKeys.CITY_already_built_restaurant);
                case BuildingType.Trader:
                    return L.Format(LocaKeys.CITY_already_built_trader);
                case BuildingType.Roadblock:
                    return L.Format(LocaKeys.CITY_already_built_roadblock);
            }
            SBDebug.LogError("Trying to GetAlreadyBuiltText for building: " + buildingType);
            return string.Empty;
        }

        /// <summary>
        /// RemoveHinge uses the screw-magnet keys here and in the three boost methods below. All
        /// four switches cover the same three boost types.
        /// </summary>
        public static string GetBoostName(BoostType boostType)
        {
			switch (boostType)
			{
			case BoostType.RemoveHinge:
				return L.Format(LocaKeys.GENERAL_boost_name_screw_magnet);
			case BoostType.Fireball:
				return L.Format(LocaKeys.GENERAL_boost_name_fireball);
			case BoostType.BombRush:
				return L.Format(LocaKeys.GENERAL_boost_name_bomb_rush);
			}
			throw new UnityException("No known localization name for boost: " + boostType);
        }

        /// <summary>
        /// Same mapping as GetBoostName, using the _short variant of each key.
        /// </summary>
        public static string GetBoostNameForNarrowSpace(BoostType boostType)
        {
			switch (boostType)
			{
			case BoostType.RemoveHinge:
				return L.Format(LocaKeys.GENERAL_boost_name_screw_magnet_short);
			case BoostType.Fireball:
				return L.Format(LocaKeys.GENERAL_boost_name_fireball_short);
			case BoostType.BombRush:
				return L.Format(LocaKeys.GENERAL_boost_name_bomb_rush_short);
			}
			throw new UnityException("No known localization name for boost: " + boostType);
        }

        public static string GetBoostHeader(BoostType boostType)
        {
            switch (boostType)
            {
                case BoostType.RemoveHinge:
                    return L.Format(LocaKeys.SHOP_boost_dialog_magnet_header);
                case BoostType.Fireball:
                    return L.Format(LocaKeys.SHOP_boost_dialog_fireball_header);
                case BoostType.BombRush:
                    return L.Format(LocaKeys.SHOP_boost_dialog_bomb_rush_header);
            }
            throw new UnityException("No known localization header for boost: " + boostType);
        }

        public static string GetBoostDescription(BoostType boostType)
        {
            switch (boostType)
            {
                case BoostType.RemoveHinge:
                    return L.Format(LocaKeys.SHOP_boost_dialog_magnet_description);
                case BoostType.Fireball:
                    return L.Format(LocaKeys.SHOP_boost_dialog_fireball_description);
                case BoostType.BombRush:
                    return L.Format(LocaKeys.SHOP_boost_dialog_bomb_rush_description);
            }
            throw new UnityException("No known localization description for boost: " + boostType);
        }

        /// <summary>
        /// Each resource tier has its own factory name key.
        /// </summary>
        public static string GetFactoryName(Resource.Type resourceType)
        {
            switch (resourceType)
            {
                case Resource.Type.Common:
                    return L.Format(LocaKeys.CITY_factory_name_common);
                case Resource.Type.Rare:
                    return L.Format(LocaKeys.CITY_factory_name_rare);
                case Resource.Type.Epic:
                    return L.Format(LocaKeys.CITY_factory_name_epic);
            }
            throw new UnityException("No known localization name for factory: " + resourceType);
        }

        /// <summary>
        /// Cities with index 3 or higher get a teaser; lower indices return false.
        /// </summary>
        public static bool ShouldCityHaveTeaserText(int city)
        {
            return city >= 3;
        }

        /// <summary>
        /// Runs two separate checks. City 2 fails the first and logs that a teaser was requested.
        /// City 5 passes it but has no dictionary entry, so it logs the missing key. City 3 formats
        /// CITY03_next_city_teaser.
        /// </summary>
        public static string GetCityTeaser(int cityIndex)
        {
            if (!ShouldCityHaveTeaserText(cityIndex))
            {
                SBDebug.LogError("City teaser loca key was requested for city " + cityIndex.ToString());
                return string.Empty;
            }

            if (!CITY_TEASER_KEYS.ContainsKey(cityIndex))
            {
                SBDebug.LogError("No city teaser loca key for city " + cityIndex.ToString());
                return string.Empty;
            }

            string key = CITY_TEASER_KEYS[cityIndex];
            return L.Format(key);
        }
    }
}
