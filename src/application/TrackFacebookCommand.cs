/*
 * Builds a tracking payload holding only the given action under the Facebook action key and hands
 * it to the tracking service as a Facebook event.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class TrackFacebookCommand : BaseCommand
    {
        [Inject]
        public ITrackingService _trackingService { private get; set; }

        public void Execute(string action)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data[TrackingConstants.Facebook.ACTION] = action;
            _trackingService.TrackFacebook(data);
        }
    }
}
