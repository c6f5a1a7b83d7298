// Stands in for the Alsanor identity SDK (Alsanor.Services.Identity): marks the provider whose account decides the game's user.
namespace Alsanor.Services.Identity
{
    public class PrimaryIdentityProvider
    {
        public readonly IIdentityProvider Provider;

        public PrimaryIdentityProvider(IIdentityProvider provider)
        {
            Provider = provider;
        }
    }
}
