// Stands in for the Alsanor identity SDK (Alsanor.Services.Identity): a passport with the provider that vouched for it.
namespace Alsanor.Services.Identity
{
    public class Identity
    {
        public IIdentityProvider IdentityProvider;
        public Passport Passport;
    }
}
