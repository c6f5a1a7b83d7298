/*
 * Fills the world hub with one page per visible city, in index order, then appends the coming-soon
 * page. Cities flagged ciOnly are skipped. Every other city either has its miniature scene loaded,
 * moved into an interactive page with a mastery label and then unloaded, or gets a locked
 * placeholder instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.worldhub
{
	public class LoadCityMiniaturesCommand : AsyncCommand
	{

		[Inject]
		public ContentService _contentService { private get; set; }
		[Inject]
		public UserDataModel _userDataModel { private get; set; }


		[Inject]
		public IWorldHubEngine _worldHubEngine { private get; set; }


		protected override IEnumerator Run()
		{
			List<ICityContentListing> cities = _contentService.GetWorldCities().GetCitiesInOrderOfIndex();

			foreach (var city in cities)
			{
				WorldCityConfig cityConfig = city.GetWorldCityConfig();
				if (!IsCityVisible(cityConfig))
				{
					continue;
				}

				yield return LoadCityMiniature(city);
			}

			_worldHubEngine.AddComingSoonMiniature();
		}

		private bool IsCityVisible(WorldCityConfig cityConfig)
		{
			return !cityConfig.ciOnly;
		}

		private IEnumerator LoadCityMiniature(ICityContentListing city)
		{
			WorldCityConfig cityConfig = city.GetWorldCityConfig();
			string cityId = cityConfig.cityId;

			// A city the player has not entered yet has no progress, and nothing mastered.
			var cityProgress = _userDataModel.progress.GetCityProgress(cityConfig.cityIndex);
			int levelsMastered = cityProgress == null ? 0 : cityProgress.CountMasteredLevels();
			int levelCount = cityConfig.levelNodeCount;

			// A city is unlocked when citiesUnlocked is at least its index: with 2 cities
			// unlocked, cities 1 and 2 load their miniatures and city 3 is locked.
			bool isUnlocked = cityConfig.ciOnly || !(_userDataModel.progress.worldProgress.citiesUnlocked < cityConfig.cityIndex);
			if (isUnlocked)
			{
				string miniatureId = city.GetCityMiniature();

				IGeneralContentLoader contentLoader = _contentService.GetGeneralContentLoader();

				yield return contentLoader.LoadMiniatureScene(cityId);

				CityMiniatureRoot miniatureRoot = SceneRoot.GetInstance<CityMiniatureRoot>();
				CityMiniatureContainer miniature = miniatureRoot.miniatureContainer;

				// Built from the localized x-of-y format using the mastered and total level
				// counts, such as 3 and 10.
				string masteryText = L.Format(LocaKeys.GENERAL_x_of_y_label, levelsMastered, levelCount);

				_worldHubEngine.AddMiniature(miniature, cityConfig, true, masteryText);

				// AddMiniature has already reparented the container under a hub page, so unloading
				// the scene leaves the miniature in the hub.
				SceneManager.UnloadScene(miniatureId);
			}
			else
			{
				_worldHubEngine.AddLockedMiniature(cityConfig);
			}
		}
	}
}
