// Stands in for the Alsanor identity SDK (Alsanor.Services.Identity): the server side of identities, which game user each account belongs to.
namespace Alsanor.Services.Identity
{
    public interface IIdentityServiceIntegration
    {
        string CurrentUserId { get; }

        /// <summary>The game user the account is linked to, or null.</summary>
        string GetLinkedUserId(Passport passport);

        void Link(Passport passport, string userId);

        void SwitchToUser(string userId);

        /// <summary>Makes a new game user, switches to it and returns its id.</summary>
        string SwitchToNewUser();
    }
}
