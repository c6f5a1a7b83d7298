/*
 * Applies a batch of gathered resources to the player's current city progress and saves it. A
 * fresh CityModel is set up from the current city config, the stored city and tutorial progress
 * and two configs. Each resource is then applied as its own transaction before a single save.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
	public class AwardGatheredResourcesCommand : BaseCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public ContentService _contentService { private get; set; }

		[Inject]
		public ConfigService _configService { private get; set; }

		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		public void Execute(ResourceCollection resources)
		{
			CityModel cityModel = new CityModel();
			CityConfig cityConfig = _contentService.GetCurrentCityContentLoader().GetCityConfig();
			BalancingGeneralConfig balancingGeneralConfig = _configService.GetConfig<BalancingGeneralConfig>();
			ContentOverridesConfig contentOverridesConfig = _configService.GetConfig<ContentOverridesConfig>();
			cityModel.Setup(cityConfig, _userDataModel.progress.GetCurrentCityProgress(), _userDataModel.progress.tutorialsProgress, balancingGeneralConfig, null, contentOverridesConfig);
			
			// Each resource gets its own transaction and a fresh tracking dictionary; the save
			// below runs once, after all of them.
			foreach(Resource resource in resources)
			{
				var hack = new System.Collections.Generic.Dictionary<string, object>();
				cityModel.ModifyCity(new AwardGatheredResourcesTransaction(resource), hack);
			}
			
			_commandFactory.Get<SaveUserDataCommand>().Execute();
		}
	}
}
