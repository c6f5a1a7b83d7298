/*
 * Exposes the session count and the total playtime, as whole seconds in an int.
 */
namespace Alsanor.Tracking
{
    public interface ISessionTrackerData
    {
        int sessionCount
        {
            get;
        }
        
        int totalPlaytimeSeconds
        {
            get;
        }
    }
}
