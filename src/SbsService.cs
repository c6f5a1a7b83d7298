using System;
using Promises;

namespace alsanor.spiritbubbles
{
	public static class SbsService
	{
		public static bool IsAuthenticated()
		{
			return Alsanor.Services.SBS.Authentication.GetUserContext().user_id != null;
		}

		/// <summary>
		/// Sends major.minor plus a fixed ".0"; for example, version 2.3 goes out as "2.3.0".
		/// </summary>
		public static void InitSBS()
		{
			// SBS ratings start with build number 0 for iOS
			string productVersion = Versioning.Version.Load().ToMajorMinorString() + ".0";

			Alsanor.Services.SBS.Init(SbsEnvironment.CurrentId, appStoreTracking: true, productVersion: productVersion);
		}

		// This should be called when we are confident that the session start has passed, as without it authentication
		// will fail
		public static void AuthenticateSBS()
		{
			// A non-null user id counts as authenticated, so repeated calls send no new request.
			if (IsAuthenticated())
			{
				return;
			}

			Promise<bool> result = Alsanor.Services.SBS.Authentication.AuthenticateAsync (platform_secret: "YOUR_PLATFORM_SECRET");
			// Runs on every fulfilment, whatever authenticationSuccessful holds, and copies the
			// user ids into error analytics and tracking.
			result.OnFulfilled += delegate(bool authenticationSuccessful) { 
				
				Alsanor.Services.Authentication.UserContext userContext = Alsanor.Services.SBS.Authentication.GetUserContext();
				Alsanor.Services.ErrorAnalytics.ErrorAnalytics.UpdateSbsInfo(userContext.device_id, userContext.user_id);
				Alsanor.Tracking.Tracking.sbsUserId = userContext.user_id;
			};
			result.OnFailed += delegate(Exception error) { 
			};
		}	
	}
}
