using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class TrackPerformanceCommand : BaseCommand
	{
		[Inject]
		public ITrackingService _trackingService { private get; set; }

		[Inject]
		public FeatureFlags _featureFlags { private get; set; }

		private PerformanceTracker _performanceTracker;

		/// <summary>
		/// Returns this, so the caller can keep it and call Stop later. With the flag off or with
		/// skipTrack set no tracker is made, and Stop does nothing.
		/// </summary>
		public TrackPerformanceCommand Start(string operation, string parameter, bool skipTrack)
		{
		    if (_featureFlags.trackPerformance && !skipTrack)
		    {
				_performanceTracker = PerformanceTracker.Run(operation, parameter, 0.1f);
		    }

			return this;
		}

		public void Stop()
		{
			if (_performanceTracker != null)			
			{
				_trackingService.TrackPerformance(_performanceTracker.StopTracker());
			}
		}
	}
}
