/*
 * Supplies a fixed identity under the provider id "dummy". The constructor builds one Identity
 * whose passport uses the given user id as both id and name. Each Authenticate call wraps that
 * same instance with Maybe.Return and passes it to the handler right away.
 */
using Alsanor.Lambda.Control.Monad;
using Alsanor.Services.Identity;

namespace alsanor.spiritbubbles
{
    public class DummyIdentityProvider : IIdentityProvider
    {
        private Identity _identity;

        public string Id
        {
            get { return "dummy"; }
        }

        public DummyIdentityProvider(string userId)
        {
            _identity = new Identity
            {
                IdentityProvider = this,
                Passport = new Passport
                {
                    UserId = userId,
                    UserName = userId,
                    ProviderId = Id
                }
            };
        }

        public void Authenticate(AuthenticationResultHandler resultHandler)
        {
            resultHandler(Maybe.Return(_identity));
        }
    }
}
