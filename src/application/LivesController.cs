using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Adds the lives that come due over time.
    /// </summary>
    public class LivesController : BaseController
    {
        protected override void OnPostConstruct()
        {
            throw new System.NotImplementedException("J30");
        }
    }
}
