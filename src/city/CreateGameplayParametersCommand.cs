/*
 * Fills a new GameplayStartParameters for one tier. It draws on the tier's level node config, the
 * city model, the content overrides config and the current city's content listing. The tier number
 * selects the config entry one-based.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// The start parameters of one level tier of the current city: its level, rewards and
    /// overrides, the city's first gameplay background and its companion.
    /// </summary>
    public class CreateGameplayParametersCommand : BaseCommand
    {
        [Inject] public CityModel _cityModel { private get; set; }
        [Inject] public ConfigService _configService { private get; set; }
        [Inject] public ContentService _contentService { private get; set; }

        public GameplayStartParameters Execute(TierPath tierPath, ShowMeButtonFlowTrackingData showMeButtonFlowTrackingData = null)
        {
            // The tier is one-based: tier 1 reads tiers[0]. A tier of 0, or one above the tier
            // count, indexes out of range.
            LevelTierConfig tierConfig = _cityModel.cityConfig.GetLevelNodeConfig(tierPath.nodePath).tiers[tierPath.tier - 1];
            ICityContentListing cityContent = _contentService.GetCurrentCityContent();
            List<string> backgroundIds = cityContent.GetGameplayBackgrounds();

            GameplayStartParameters parameters = new GameplayStartParameters();
            parameters.levelName = tierConfig.levelDefinitionName;
            // The level number text is built from the number LevelNodeNameHelper derives from the
            // node path and city config.
            parameters.levelNumberText = LevelNodeNameHelper.GetNumber(tierPath.nodePath, _cityModel.cityConfig).ToString();
            parameters.tierPath = tierPath;
            parameters.potentialOneTimeRewards = _cityModel.GetPotentialOneTimeRewards(tierPath.nodePath);
            parameters.resourceRewards = tierConfig.resourceRewards;
            parameters.overrides = _configService.GetConfig<ContentOverridesConfig>().GetLevelTierOverridesAtPath(tierPath);
            parameters.builderReward = _cityModel.GetUncollectedBuilderAtTier(tierPath);
            // Only the first listed gameplay background is used. When none are listed,
            // backgroundId is null.
            parameters.backgroundId = backgroundIds.Count > 0 ? backgroundIds[0] : null;
            parameters.companionId = cityContent.GetWorldCityConfig().companionId;
            // Stays null unless the caller passes show-me tracking data.
            parameters.showMeButtonFlowTrackingData = showMeButtonFlowTrackingData;
            return parameters;
        }
    }
}
