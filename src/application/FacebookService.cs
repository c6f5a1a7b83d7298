/*
 * MonoBehaviour wrapper around the Facebook SDK that tracks initialization and login state and
 * raises signals when login or logout finishes. Initialize starts the SDK and refreshes
 * LoginState. Login moves the state to LoggingIn until OnLoginComplete, which on success sets the
 * tracking user id and links the Facebook id to the social identity service. Logout sets the state
 * and clears the tracking id at once.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using Alsanor.Signals;
using Alsanor.Tracking;

namespace alsanor.spiritbubbles.application
{
	public class FacebookService : MonoBehaviour, IFacebookService
	{
		private static readonly List<string> DEFAULT_PERMISSIONS = new List<string> {"public_profile,email,user_friends"};

		public SocialIdentityService socialIdentityService;

		/// <summary>
		/// Guards against starting a second SDK init while one is still running.
		/// </summary>
		private InitializationState _initializationState;

		public FacebookService()
		{
			LoginCompleteSignal = new Signal();
			LogoutCompleteSignal = new Signal();
		}

		public string UserId => GetUserId();
		/// <summary>
		/// Set only inside this class: by UpdateState from the SDK's logged-in flag, by Login to
		/// LoggingIn, and by Logout to LoggedOut.
		/// </summary>
		public LoginState LoginState { get; private set; }

		public void Initialize()
		{
			SBDebug.AddBreadcrumb("FACEBOOK SERVICE : App Id " + FacebookSettings.AppId);
			
			// Refreshes LoginState before initializing, so a session the SDK already holds shows
			// as LoggedIn.
			UpdateState();
			if (_initializationState != InitializationState.Initializing)
			{
				if (!FB.IsInitialized)
				{
					_initializationState = InitializationState.Initializing;
					InitDelegate initDelegate = OnInitComplete;
					FB.Init(SbsEnvironment.CurrentFacebookId, true, true, true, false, true, null, "en_US", null, initDelegate);
				}
				else
				{
					FB.ActivateApp();
				}
			}
		}

		public void Login()
		{
			// Repeated login calls while a login is pending or done are ignored, so the SDK login
			// is started only once.
			if (LoginState == LoginState.LoggingIn || LoginState == LoginState.LoggedIn)
			{
				SBDebug.AddBreadcrumb("FACEBOOK SERVICE: Discard FB login, state = " + LoginState);
			}
			else
			{
				// Setting LoggingIn before the SDK call lets the state panels switch to the
				// logging-in view at once.
				LoginState = LoginState.LoggingIn;
				FB.LogInWithReadPermissions(DEFAULT_PERMISSIONS, OnLoginComplete);
			}
		}

		public void Logout()
		{
			SBDebug.AddBreadcrumb("FACEBOOK SERVICE : Logging out" );
			// The state is set to LoggedOut and listeners are told right after the SDK call,
			// without waiting for any callback.
			FB.LogOut();
			Tracking.facebookUserId = null;
			LoginState = LoginState.LoggedOut;
			LogoutCompleteSignal.Dispatch();
		}

		public Signal LoginCompleteSignal { get; private set; }
		public Signal LogoutCompleteSignal { get; private set; }

		
		private void OnInitComplete()
		{
			UpdateState();
			// If init fails, the state goes back to NotInitialized, so a later Initialize call
			// tries again.
			if (FB.IsInitialized)
			{
				_initializationState = InitializationState.Initialized;

				FB.ActivateApp();

				if (LoginState == LoginState.LoggedIn)
				{
					Tracking.facebookUserId = GetUserId();
				}
			}
			else
			{
				_initializationState = InitializationState.NotInitialized;
				SBDebug.AddBreadcrumb("FACEBOOK SERVICE: Failed to Initialize the Facebook SDK");
			}
		}

		private void OnLoginComplete(ILoginResult result)
		{
			if (FB.IsLoggedIn)
			{
				SBDebug.AddBreadcrumb("FACEBOOK SERVICE: Logged in with UserID: " + GetUserId());
				Tracking.facebookUserId = GetUserId();
				// Links the Facebook id and access token to the social identity service; the
				// second argument is an empty string.
				socialIdentityService.AssociateFacebookId(GetUserId(), string.Empty, GetUserTokenString());
			}
			else
			{
				SBDebug.AddBreadcrumb("FACEBOOK SERVICE: User cancelled login");
			}

			// The state is refreshed before dispatching, so signal listeners read the final
			// LoggedIn or LoggedOut state.
			UpdateState();
			LoginCompleteSignal.Dispatch();
		}

		void UpdateState()
		{
			LoginState = FB.IsLoggedIn ? LoginState.LoggedIn : LoginState.LoggedOut;
		}

		/// <summary>
		/// Returns an empty string when there is no current access token; GetUserTokenString
		/// behaves the same way.
		/// </summary>
		static string GetUserId()
		{
			var accessToken = AccessToken.CurrentAccessToken;
			return accessToken == null ? string.Empty : accessToken.UserId;
		}

		static string GetUserTokenString()
		{
			var accessToken = AccessToken.CurrentAccessToken;
			return accessToken == null ? string.Empty : accessToken.TokenString;
		}
	}
}
