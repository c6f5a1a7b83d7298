// Stands in for the Alsanor identity SDK (Alsanor.Services.Identity): a user's account with one identity provider.
namespace Alsanor.Services.Identity
{
    public class Passport
    {
        public string UserId;
        public string UserName;
        public string ProviderId;

        public bool IsSameAccount(Passport other)
        {
            return other != null && other.ProviderId == ProviderId && other.UserId == UserId;
        }
    }
}
