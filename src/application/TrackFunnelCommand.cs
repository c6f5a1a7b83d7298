/*
 * Command that forwards one funnel step to the tracking service's funnel call.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class TrackFunnelCommand : BaseCommand
	{
		[Inject]
		public ITrackingService _trackingService { private get; set; }

		public void Execute(FunnelStep step)
		{
			_trackingService.TrackFunnel(step);
		}
	}
}
