/*
 * Fills a tracking dictionary with a snapshot of the player's state: hard currency, lives, lives
 * cap, last played level, city and tier progress, the current city's resources and the game
 * language. Currency and lives are read from the inventory, the lives cap from the lives config,
 * and the progress keys from the user progress. When a source is missing, its keys are either set
 * to -1 or left out.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.city;
using Alsanor.Tracking.Parameters;

namespace alsanor.spiritbubbles.application
{
	public class ApplicationTrackingParameterProvider : IParameterProvider
	{
		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public ConfigService _configService { private get; set; }

		public void AddParametersTo(Dictionary<string, object> data)
		{
			var hardGems = -1;
			var lives = -1;
			var livesMax = -1;
			var inventory = _userDataModel.GetInventory();
			if (inventory != null)
			{
				hardGems = inventory.GetCoins();
				var liveModel = inventory.GetLivesModel();
				lives = liveModel.GetLives();
				// The lives cap needs the config, so when the config service is not set up,
				// max_lvs is sent as -1 while hac and lives still carry real values.
				if (_configService.IsSetup())
				{
				var livesConfig = _configService.GetConfig<LivesConfig>();
				livesMax = livesConfig.GetLivesMax(liveModel);
				}
			}

			data["hac"] = hardGems;
			data["lives"] = lives;
			data["max_lvs"] = livesMax;
			data["lvl_id"] = LocalHistory.Instance.lastPlayedLevelId;

			var userProgress = _userDataModel.progress;
			// With no progress loaded, none of the city, tier or resource keys are written, so
			// consumers must handle their absence.
			if (userProgress != null)
			{
				var maximumTierPath = userProgress.GetMaxTierPath();
				data["c_c"] = userProgress.worldProgress.currentCity;
				data["max_c"] = userProgress.worldProgress.citiesUnlocked;
				data["max_id"] = maximumTierPath.ToFormattedId();
				data["max_l"] = maximumTierPath.nodePath.ToCityAndLevel();

				var cityProgress = userProgress.GetCurrentCityProgress();
				var resourceCollection = cityProgress.GetResources();
				var resourceCommon = resourceCollection.GetAmountOfType(Resource.Type.Common);
				var resourceRare = resourceCollection.GetAmountOfType(Resource.Type.Rare);
				var resourceEpic = resourceCollection.GetAmountOfType(Resource.Type.Epic);
				data["r1"] = resourceCommon;
				data["r2"] = resourceRare;
				data["r3"] = resourceEpic;
			}
			
			// The language key is written in every case, whatever was missing above.
			data["game_lng"] = LocalizationService.GetCurrentLanguage().ToString();
		}
	}
}
