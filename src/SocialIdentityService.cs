/*
 * Manages social sign-in, with Google Play Games as the primary identity and Facebook as an extra
 * one, on top of an identity service wired to the SBS integration. Initialize builds the providers
 * and the service. Every validation then runs through ValidateIdentities, and its result comes
 * back through HandleIdentityCallback, which turns it into a login state, a sync flag and two
 * signals. A validation is either silent or forced. A forced one that ends without a verified
 * identity is persisted, so the next automatic first try runs silently. Cleanup drops the
 * providers and listeners, so Initialize must run again before any login call.
 */
using Alsanor.Signals;
using Alsanor.Services.Identity;
using UnityEngine;

namespace alsanor.spiritbubbles
{
    public class SocialIdentityService : MonoBehaviour, ISocialIdentityService
    {
        private LoginState _loginState;
        /// <summary>
        /// Google Play's own authentication wins over the stored value: if Play Games reports a
        /// signed-in user, the state is LoggedIn even when _loginState says otherwise. Only when it
        /// does not do LoggingIn and LoggedOut come from the stored field.
        /// </summary>
        public LoginState LoginState
        {
            get
            {
                if (_loginState == LoginState.LoggedIn || GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
                    return LoginState.LoggedIn;
                else
                    return _loginState == LoginState.LoggingIn ? LoginState.LoggingIn : LoginState.LoggedOut;
            }
            private set
            {
                _loginState = value;
            }
        }

		/// <summary>
		/// Fired by SetLoginStatus for every identity result and by Logout, so listeners should
		/// read LoginState rather than assume it changed.
		/// </summary>
		private Signal _loginStateChanged = new Signal();
		public Signal LoginStateChanged { get { return _loginStateChanged; } }

		/// <summary>
		/// Fired once a plain identity result has been fully handled, after LoginStateChanged has
		/// already fired for the same result.
		/// </summary>
		private Signal _conflictResolutionComplete = new Signal();
		public Signal ConflictResolutionComplete { get { return _conflictResolutionComplete; } }

		GooglePlayIdentityProvider _googlePlayIdentityProvider;
		IIdentityProvider _primaryIdentityProvider;
		FacebookIdentityProvider _facebookIdentityProvider;
		IdentityService _identityService;

		/// <summary>
		/// True while a validation started without silent mode is pending; it is read when the
		/// result arrives to decide whether a rejection gets persisted.
		/// </summary>
		bool _currentValidationForced;
		/// <summary>
		/// Makes TryFirstLoginOrSilentResignIn run at most once per instance; Cleanup does not
		/// reset it, and neither is the stored login state reset.
		/// </summary>
		bool _didFirstTry;

		// whether we have a running session, which should also trigger the sending of user data
		public bool ShouldTrySyncUserData { get; set; }

		public void Initialize()
		{
			SetupIdentity();			
			ShouldTrySyncUserData = false;
		}

		/// <summary>
		/// After this the providers are null, so Login, AssociateFacebookId and the first try need
		/// Initialize to have run again.
		/// </summary>
		public void Cleanup(bool triggeredManually)
		{
			_googlePlayIdentityProvider = null;
			_primaryIdentityProvider = null;
			_facebookIdentityProvider = null;
			_identityService = null;

			LoginStateChanged.RemoveAllListeners();
			_conflictResolutionComplete.RemoveAllListeners();
			ShouldTrySyncUserData = false;
		}

		/// <summary>
		/// Waits until SBS authentication exists, then validates once. If an earlier forced attempt
		/// was rejected, the persisted flag makes this try silent instead of forced.
		/// </summary>
		public void TryFirstLoginOrSilentResignIn()
		{
			if (CanValidate() && !_didFirstTry)
			{
				_didFirstTry = true;
				ValidateIdentities(application.LocalHistory.Instance.wasFirstLoginRejected);
			}
		}

		public void Login()
		{
			// LoggingIn is stored first, so the getter reports it until the result arrives, unless
			// Play Games already reports an authenticated user.
			LoginState = LoginState.LoggingIn;
			ValidateIdentities (false);
		}

		public void Logout()
		{
			SBDebug.AddBreadcrumb("SOCIAL ID SERVICE : SIGNING OUT ...");
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
			LoginState = LoginState.LoggedOut;
			LoginStateChanged.Dispatch();
		}

		bool CanValidate()
		{
			return Alsanor.Services.SBS.Authentication.IsAuthenticated();
		}

		public void AssociateFacebookId(string id, string userName, string token = null)
		{
			_facebookIdentityProvider.setFacebookUser(id, userName, token);
			// Passes true, so associating a Facebook user never counts as a forced attempt and
			// cannot mark the first login as rejected.
			ValidateIdentities(true);
		}

		void SetupIdentity()
		{
			_googlePlayIdentityProvider = new GooglePlayIdentityProvider();
			// Google Play is both the primary provider and the provider whose Silent flag each
			// validation toggles.
			_primaryIdentityProvider = _googlePlayIdentityProvider;

            UnityEngine.Debug.Log("Identity provider: " + _primaryIdentityProvider.Id);
			_facebookIdentityProvider = new FacebookIdentityProvider();

			_identityService = new IdentityService(Alsanor.Services.SBS.IdentityServiceIntegration,
				new PrimaryIdentityProvider(_primaryIdentityProvider),
				identityProviders: new System.Collections.Generic.List<IIdentityProvider>
				{
					_facebookIdentityProvider
				},				
				IdentityDelegate: HandleIdentityCallback, baseLocation: Alsanor.ThreadSafe.Unity3D.Paths.ApplicationDataPath);
		}

		void ValidateIdentities(bool silent)
		{
			// silent=false means a forced attempt; _currentValidationForced keeps that until the
			// result arrives.
			_googlePlayIdentityProvider.Silent = silent;
			_currentValidationForced = !silent;

			_identityService.ValidateIdentities();
		}

		void HandleIdentityCallback(Alsanor.Lambda.Control.Monad.Either<IdentityResult, IdentityConflict> identityConflict)
		{
			// The Either carries one of two outcomes: a plain result goes to
			// ContinueWithIdentityResult and a conflict goes to ResolveConflicts. Both handlers
			// return Unit so they can serve as the value-returning functions that From takes.
			identityConflict.From(
				result => ContinueWithIdentityResult(result),
				conflict => ResolveConflicts(conflict)
			);
		}

		private Alsanor.Lambda.Data.Unit ResolveConflicts(IdentityConflict conflict)
		{
			SBDebug.AddBreadcrumb("SOCIAL ID SERVICE: SHOULD RESOLVE CONFLICTS " + conflict.ConflictType);

			// Every conflict type is settled the same way, by continuing with the conflict's
			// NewPassport; the conflict type is only logged.
			conflict.ContinueWith(conflict.NewPassport);

			return Alsanor.Lambda.Data.Unit.Default;
		}
			
		private Alsanor.Lambda.Data.Unit ContinueWithIdentityResult(IdentityResult result)
		{
			SBDebug.AddBreadcrumb("SOCIAL ID SERVICE: CONTINUE WITH SBS USER ID " + (Alsanor.Services.SBS.Authentication.GetUserContext().user_id));

			// Later validations stay silent until ValidateIdentities sets the flag again.
			_googlePlayIdentityProvider.Silent = true;
			// Every result that SetLoginStatus logs in also turns syncing on.
			switch (result)
			{
				case IdentityResult.IdentityVerified:
				case IdentityResult.IdentityVerifiedFirstTime:
				case IdentityResult.IdentityChanged:
				case IdentityResult.IdentityChangedToNew:
				case IdentityResult.IdentityChangedFromNone:
				ShouldTrySyncUserData = true;
					break;
				default:
				ShouldTrySyncUserData = false;
					break;
			}

			// Only a forced attempt ending in IdentityUnverified or NoPrimaryIdentity is
			// persisted. Silent failures leave the flag alone, and nothing here ever clears it.
			if (_currentValidationForced && (result == IdentityResult.IdentityUnverified || result == IdentityResult.NoPrimaryIdentity))
			{
				SBDebug.AddBreadcrumb("SOCIAL ID SERVICE: FIRST LOGIN REJECTED -> PERSIST");
				application.LocalHistory.Instance.wasFirstLoginRejected = true;
				application.LocalHistory.Save();
			}
			
			// Cleared so that a later result arriving without a new ValidateIdentities call is
			// treated as silent.
			_currentValidationForced = false;

			SetLoginStatus(result);
			SBDebug.AddBreadcrumb("ContinueWithIdentityResult. SBS USER ID " + (Alsanor.Services.SBS.Authentication.GetUserContext().user_id));
			ConflictResolutionComplete.Dispatch();
			return Alsanor.Lambda.Data.Unit.Default;
		}

		private void SetLoginStatus(IdentityResult result)
		{
			switch (result)
			{
				case IdentityResult.IdentityUnverified:
				case IdentityResult.NoPrimaryIdentity:
					LoginState = LoginState.LoggedOut;
					break;

				case IdentityResult.IdentityVerified:
				case IdentityResult.IdentityVerifiedFirstTime:
				case IdentityResult.IdentityChanged:
				case IdentityResult.IdentityChangedToNew:
				case IdentityResult.IdentityChangedFromNone:
					LoginState = LoginState.LoggedIn;
					break;

				// Other results leave LoginState as it was, but LoginStateChanged still fires
				// below.
				default:
					break;
			}

			SBDebug.AddBreadcrumb("SOCIAL ID SERVICE: RESULT = " + result + " -> STATE = " + LoginState);

			LoginStateChanged.Dispatch();
		}
	}
}
