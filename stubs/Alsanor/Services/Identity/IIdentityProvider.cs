// Stands in for the Alsanor identity SDK (Alsanor.Services.Identity): a sign-in that answers with an identity or nothing.
using Alsanor.Lambda.Control.Monad;

namespace Alsanor.Services.Identity
{
    public delegate void AuthenticationResultHandler(Maybe<Identity> identity);

    public interface IIdentityProvider
    {
        string Id { get; }

        void Authenticate(AuthenticationResultHandler resultHandler);
    }
}
