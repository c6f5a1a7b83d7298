/*
 * Loads saved progress for the player's Facebook friends from the key-value store and puts it into
 * the Facebook model. Run reads the "user_progress" bucket for the friend ids and waits for the
 * promise; HandleSuccess turns each record into a progress entry tied to its friend, and
 * HandleError only leaves a breadcrumb. The friend list must be filled before this runs, because
 * the lookup is keyed by its ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Promises;
using Alsanor.Services;
using Alsanor.Services.KeyValueStore;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class FacebookLoadUserProgressCommand : AsyncCommand
	{
		[Inject]
		public FacebookModel _facebookModel { private get; set; }

		protected override IEnumerator Run()
		{
			// Nothing is requested when there are no friends or the service is not authenticated;
			// the coroutine then ends at once and the model is unchanged.
			if (_facebookModel.friendDataList.Count > 0)
			{
				var friendIds = _facebookModel.friendDataList.ConvertAll(f => f.UserId);
				if (SbsService.IsAuthenticated())
				{
					var promise = SBS.KeyValueStore
						.ReadFromBucketWithFacebookIdsAsync("user_progress", friendIds)
						.QueueOnMainThread(HandleSuccess, HandleError);
					while (promise.state == PromiseState.Pending) yield return null;
					yield return null;
				}
			}
		}

		private void HandleSuccess(List<SbsKeyValueStoreFbData> result)
		{
			// Map the resulting data to friend progress data
			_facebookModel.friendProgressDataList.Clear();

			for (var i = 0; i < result.Count; ++i)
			{
				var userData = result[i];
				try
				{
					var data = userData.data;
					var userProgress = UserProgress.FromSbsData(data);
					// Records are matched to friends by Facebook id; a record with no matching
					// friend is logged and dropped.
					var friendData = _facebookModel.friendDataList.Find(f => f.UserId == userData.fb_id);
					if (friendData != null)
					{
						_facebookModel.friendProgressDataList.Add(new FacebookUserProgressData(friendData, userProgress));
					}
					else
					{
						SBDebug.LogWarning("Unable to find friend data for progress of user", userData.fb_id);
					}
				}
				catch (Exception exception)
				{
					if(userData.data != null)
						SBDebug.AddBreadcrumb("FACEBOOK: Exception when parsing friends progress data = " + userData.data.Data);
					SBDebug.AddBreadcrumb("FACEBOOK: Failed to parse friends progress data: " + exception);
				}
			}
		}

		private static void HandleError(Exception error)
		{
			SBDebug.AddBreadcrumb("FACEBOOK: Unable to load Score for Facebook friends: " + error.Message);
		}
	}
}
