/*
 * Sets up the city model from the current city's config, the balancing and content override
 * configs, and the user's current city progress, tutorial progress and inventory. It then sets the
 * model's city number to the user's current city. It runs synchronously, so the content service's
 * current city loader must already be able to supply the city config.
 */
using alsanor.spiritbubbles.foundation;
using UnityEngine;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.city
{
	public class LoadCityConfigAndSetupMetagameCommand : BaseCommand
	{

		[Inject]
		public ContentService _contentService { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }
		
		[Inject]
		public UserDataModel _userDataModel { private get; set; }
		
		[Inject]
		public ConfigService _configService { private get; set; }

		public LoadCityConfigAndSetupMetagameCommand()
		{
		}

		public void Execute()
		{
			CityConfig cityConfig = _contentService.GetCurrentCityContentLoader().GetCityConfig();
			BalancingGeneralConfig balancingGeneralConfig = _configService.GetConfig<BalancingGeneralConfig>();
			ContentOverridesConfig contentOverridesConfig = _configService.GetConfig<ContentOverridesConfig>();
			_cityModel.Setup(cityConfig, _userDataModel.progress.GetCurrentCityProgress(), _userDataModel.progress.tutorialsProgress, balancingGeneralConfig, _userDataModel.inventory, contentOverridesConfig);
			// Set after Setup, so the city number stays the user's current city whatever Setup set
			// it to.
			_cityModel.city = _userDataModel.progress.worldProgress.currentCity;
		}
	}
}
