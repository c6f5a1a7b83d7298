/*
 * Decides whether the player should be guided to a newly unlocked city.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class IsGuideToNewCityRequiredCommand : BaseCommand
	{
		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public ContentService _contentService { private get; set; }

		public bool Execute()
		{
			// With 3 cities unlocked and highest seen city 2, this is true unless city 2 is the
			// last city; with 2 or fewer unlocked, it is always false.
			return _userDataModel.progress.worldProgress.citiesUnlocked > 2
				&& _userDataModel.progress.worldProgress.citiesUnlocked > _userDataModel.progress.worldProgress.highestSeenCity
				&& !_contentService.GetWorldCities().IsLastCity(_userDataModel.progress.worldProgress.highestSeenCity);
		}
	}
}
