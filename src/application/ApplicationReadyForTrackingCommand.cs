/*
 * Command that forwards the application tracking parameter provider to the tracking service's
 * application-ready call, so that call can pull player parameters through it.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ApplicationReadyForTrackingCommand : BaseCommand
	{
		[Inject]
		public ITrackingService _trackingService { private get; set; }

		[Inject]
		public ApplicationTrackingParameterProvider _applicationTrackingParameterProvider { private get; set; }

		public void Execute()
		{
			_trackingService.OnApplicationIsReady(_applicationTrackingParameterProvider);
		}
	}
}
