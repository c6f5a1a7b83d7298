using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Schedules the local notifications when the engine asks for them.
    /// </summary>
    public class LocalNotificationsController : BaseController
    {
        protected override void OnPostConstruct()
        {
            throw new System.NotImplementedException("J37");
        }
    }
}
