// Stands in for the Alsanor identity SDK's Facebook provider (Alsanor.Services.Identity): the Facebook account the game logged in with.
using Alsanor.Lambda.Control.Monad;

namespace Alsanor.Services.Identity
{
    public class FacebookIdentityProvider : IIdentityProvider
    {
        private Passport _passport;

        public string Id
        {
            get { return SBS.FACEBOOK_PROVIDER_ID; }
        }

        public void setFacebookUser(string id, string userName, string token)
        {
            _passport = string.IsNullOrEmpty(id) ? null : new Passport { UserId = id, UserName = userName, ProviderId = Id };
        }

        public void Authenticate(AuthenticationResultHandler resultHandler)
        {
            resultHandler(_passport == null
                ? Maybe.Nothing<Identity>()
                : Maybe.Return(new Identity { IdentityProvider = this, Passport = _passport }));
        }
    }
}
