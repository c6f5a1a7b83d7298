/*
 * Builds a tracking dictionary from video ad data and sends it to the tracking service, adding
 * compiled gameplay results when the ad ran during gameplay.
 */
using System;
using alsanor.spiritbubbles.foundation;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
	public class TrackVideoAdCommand : BaseCommand
	{
		[Inject]
		public CommandFactory _commandFactory{ private get; set; }

		[Inject]
		public ITrackingService _trackingService { private get; set; }

		public TrackVideoAdCommand() {}

		public void Execute(VideoAdTrackingData trackingData)
		{
			Dictionary<string,object> trackingDict = new Dictionary<string,object>();
			// Null tracking data sends nothing at all.
			if(trackingData != null)
			{
				// The boolean is sent as 1 or 0.
				trackingDict["in_gp"] = trackingData.inGameplay ? 1 : 0; 
				trackingDict["adtime"] = trackingData.adTime;
				trackingDict["orgn"] = trackingData.origin;
				trackingDict["provider"] = trackingData.provider;
				trackingDict["user_action"] = trackingData.userAction;
				trackingDict["nlive"] = trackingData.netLives;

				if(trackingData.inGameplay)
				{
					// A failure while compiling gameplay results is only logged. The event is
					// still sent with the base keys, plus any keys added before the exception.
					try
					{
						GameplayResultsParameters parameters = _commandFactory.Get<CompileGameplayResultsCommand>().Execute();
						parameters.AddToTrackingParameters(trackingDict);
					}
					catch(Exception e)
					{
						SBDebug.LogError(e);
					}
				}

				_trackingService.TrackVideoAd(trackingDict);
			}
		}
	}
}
