/*
 * Defines the login state and a service that runs login, logout and ID association. The service
 * reports state changes and conflict resolution through signals.
 */
using Alsanor.Signals;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// None is the first member and so the default, which keeps it distinct from LoggedOut.
    /// </summary>
    public enum LoginState
    {
        None,
        LoggedIn,
        LoggingIn,
        LoggedOut
    }

    public interface ISocialIdentityService
    {
        void Initialize();
        
        LoginState LoginState { get; }
        
        Signal LoginStateChanged { get; }

        Signal ConflictResolutionComplete { get; }

        /// <summary>
        /// Both get and set are exposed, so callers can read the sync flag and also switch it.
        /// </summary>
        bool ShouldTrySyncUserData { get; set; }

        void TryFirstLoginOrSilentResignIn();

        void Login();
        
        void Logout();

        /// <summary>
        /// token defaults to null, so an association can be made with only an ID and a user name.
        /// </summary>
        void AssociateFacebookId(string id, string userName, string token = null);
    }
}
