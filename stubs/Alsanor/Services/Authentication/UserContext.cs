// Stands in for the Alsanor SBS user context (Alsanor.Services.Authentication.UserContext): who the game's server knows this player as.
namespace Alsanor.Services.Authentication
{
    public class UserContext
    {
        public string user_id;
        public string device_id;
    }
}
