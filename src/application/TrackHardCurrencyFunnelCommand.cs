/*
 * Builds the parameter dictionary for one step of a hard currency flow and sends it to tracking.
 * The flow data adds its parameters, the step name is added, and during gameplay the compiled
 * gameplay results are added as well.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
	public class TrackHardCurrencyFunnelCommand : BaseCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public ITrackingService _trackingService { private get; set; }

		public void Execute(HardCurrencyFlowTrackingData trackingData, HardCurrencyFunnelStep step)
		{
			var data = new Dictionary<string, object>();

			// The step index is incremented before the parameters are added, so the event carries
			// the updated index.
			trackingData.IncrementStepIndex();
			trackingData.AddParametersToTrackingCall(data);

			data["step"] = step.ToString();

			if (trackingData.inGameplay)
			{
				try
				{
					var results = _commandFactory.Get<CompileGameplayResultsCommand>().Execute();
					results.AddToTrackingParameters(data);
				}
				catch (Exception e)
				{
					SBDebug.LogError(e);
				}
			}

			_trackingService.TrackHardCurrencyFunnel(data);
		}
	}
}
