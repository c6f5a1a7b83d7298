// Stands in for the Alsanor identity SDK's Google Play provider (Alsanor.Services.Identity): the Play Games account as an identity.
using Alsanor.Lambda.Control.Monad;
using GooglePlayGames;

namespace Alsanor.Services.Identity
{
    public class GooglePlayIdentityProvider : IIdentityProvider
    {
        public string Id
        {
            get { return "googleplay"; }
        }

        /// <summary>
        /// Silent sign-ins never ask the player.
        /// </summary>
        public bool Silent { get; set; }

        public void Authenticate(AuthenticationResultHandler resultHandler)
        {
            PlayGamesPlatform.Instance.Authenticate(success =>
            {
                if (!success)
                {
                    resultHandler(Maybe.Nothing<Identity>());
                    return;
                }
                resultHandler(Maybe.Return(new Identity
                {
                    IdentityProvider = this,
                    Passport = new Passport
                    {
                        UserId = PlayGamesPlatform.Instance.GetUserId(),
                        UserName = PlayGamesPlatform.Instance.GetUserDisplayName(),
                        ProviderId = Id
                    }
                }));
            }, Silent);
        }
    }
}
