/*
 * Requests the player's id, first name and devices, plus the same fields for each friend, in one
 * Graph API call. The callback then writes the player's name and the friend list into the Facebook
 * model. Run waits frame by frame until the callback clears the loading flag; when not logged in
 * it logs a warning and ends at once.
 */
using System.Collections;
using Facebook.Unity;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class FacebookLoadUserDataCommand : AsyncCommand
	{
		[Inject]
		public FacebookModel _facebookModel { private get; set; }
		[Inject]
		public IFacebookService _facebookService { private get; set; }

		private bool _isLoading;

		protected override IEnumerator Run()
		{
			if(_facebookService.LoginState == LoginState.LoggedIn)
			{
				_isLoading = true;
				FB.API("/me?fields=id,first_name,devices,friends.fields(first_name,id,devices)", Facebook.Unity.HttpMethod.GET, OnLoadDataComplete);
			}
			else
			{
				SBDebug.LogWarning("Try to get facebook data when not logged in", "LoginState = " + _facebookService.LoginState);
			}

			while(_isLoading)
			{
				yield return null;
			}
		}

		private void OnLoadDataComplete(IGraphResult result)
		{
			_isLoading = false;

			// An error is only recorded as a breadcrumb; parsing still goes on with whatever
			// result dictionary came back.
			if(result.Error != null)
			{
				SBDebug.AddBreadcrumb("FACEBOOK SERVICE: Failed to retrieve basic Facebook data: " + result.Error);
			}

			System.Collections.Generic.IDictionary<string, object> resultDict = result.ResultDictionary;
			if(resultDict != null)
			{
				System.Object firstName;
				if(resultDict.TryGetValue("first_name", out firstName))
				{
					// The id comes from the service, not from the response's id field.
					_facebookModel.playerData = new FacebookUserData(_facebookService.UserId, firstName.ToString());
				}
				System.Object friends;
				if(resultDict.TryGetValue("friends", out friends))
				{
					System.Collections.Generic.IDictionary<string, object> friendsDict = (System.Collections.Generic.IDictionary<string, object>)friends;
					System.Object friendsData;
					// The friend list is cleared only once a friends.data array is present, so a
					// response without one keeps the previous list, such as the one restored from
					// the cache.
					if(friendsDict.TryGetValue("data", out friendsData))
					{
						System.Collections.Generic.IList<object> friendList = (System.Collections.Generic.IList<object>)friendsData;
						_facebookModel.friendDataList.Clear();
						for(int i = 0; i < friendList.Count; i++)
						{
							System.Collections.Generic.IDictionary<string, object> friend = (System.Collections.Generic.IDictionary<string, object>)friendList[i];
							System.Object id;
							// firstName is reused from the player lookup; friends lacking either
							// id or first_name are skipped.
							if(friend.TryGetValue("id", out id) && friend.TryGetValue("first_name", out firstName))
							{
								string userId = (string)id;
								string friendFirstName = (string)firstName;
								_facebookModel.friendDataList.Add(new FacebookUserData(userId, friendFirstName));
							}
						}
					}
				}
			}
			else
			{
				SBDebug.AddBreadcrumb("FACEBOOK SERVICE: Failed to retrieve basic Facebook data: No result dictionary.");
			}
		}
	}
}
