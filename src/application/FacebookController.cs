/*
 * Keeps the Facebook model in step with the login state and reports each outcome through
 * TrackFacebookCommand. It loads data when constructed and after each successful login, and it
 * clears the model on logout. Loading first fills the model from the on-device cache, then fetches
 * the profile, friends and their progress. It then saves the refreshed model back to the cache and
 * finally requests every friend's profile picture.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class FacebookController : BaseController
	{
		[Inject]
		public CoroutineRunner _coroutineRunner { private get; set; }
		[Inject]
		public CommandFactory _commandFactory { private get; set; }
		[Inject]
		public FacebookModel _facebookModel { private get; set; }
		[Inject]
		public IFacebookService _facebookService { private get; set; }

		protected override void OnPostConstruct()
		{
			LoadFacebookData();

			_facebookService.LoginCompleteSignal.AddListener(HandleLoginCompleteSignal);
			_facebookService.LogoutCompleteSignal.AddListener(HandleLogoutCompleteSignal);
		}

		protected override void OnDeconstruct()
		{
			// The listeners added in OnPostConstruct are removed here, so the service holds no
			// handlers of a deconstructed controller.
			_facebookService.LoginCompleteSignal.RemoveListener(HandleLoginCompleteSignal);
			_facebookService.LogoutCompleteSignal.RemoveListener(HandleLogoutCompleteSignal);
		}

		private void HandleLoginCompleteSignal()
		{
			// The signal also fires on failed logins, so the state is checked before any data is
			// loaded.
			if(_facebookService.LoginState == LoginState.LoggedIn)
			{
				_commandFactory.Get<TrackFacebookCommand>().Execute("login");
				LoadFacebookData();
			}
			else
			{
				_commandFactory.Get<TrackFacebookCommand>().Execute("login_failed");
			}
		}

		private void HandleLogoutCompleteSignal()
		{
			_commandFactory.Get<TrackFacebookCommand>().Execute("logout");
			ClearFacebookData();
		}

		private void LoadFacebookData()
		{
			LoadPlayerProfilePicture();
			LoadUserData();
		}

		private void LoadPlayerProfilePicture()
		{
			if(_facebookService.LoginState == LoginState.LoggedIn)
			{
				_commandFactory.Get<FacebookLoadProfilePictureCommand>().ExecuteAsync(_facebookService.UserId);
			}
		}

		private void LoadUserData()
		{
			_coroutineRunner.StartRoutine(LoadUserDataRoutine());
		}

		private IEnumerator LoadUserDataRoutine()
		{
			if(_facebookService.LoginState == LoginState.LoggedIn)
			{
				FacebookDataCache cache = new FacebookDataCache();
				// Loading the cache first lets the model show last-known data when the requests
				// below fail, for example while offline.
				cache.Load(_facebookModel);

				yield return _commandFactory.Get<FacebookLoadUserDataCommand>().ExecuteAsync();

				yield return _commandFactory.Get<FacebookLoadUserProgressCommand>().ExecuteAsync();

				// Saved only after both commands have finished, so the cache holds the model as
				// refreshed by them.
				cache.Save(_facebookModel);

				// Runs last because it reads friendDataList, which the user-data command refills.
				LoadFriendProfilePictures();
			}
		}

		private void LoadFriendProfilePictures()
		{
			foreach(FacebookUserData userData in _facebookModel.friendDataList)
			{
				_commandFactory.Get<FacebookLoadProfilePictureCommand>().ExecuteAsync(userData.UserId);
			}
		}

		private void ClearFacebookData()
		{
			_facebookModel.CleanUp();
		}
	}
}
