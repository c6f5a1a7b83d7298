/*
 * Holds the player's Facebook data, the friend list and the friends' loaded progress.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.application
{
	public class FacebookModel
	{
		public List<FacebookUserData> friendDataList = new List<FacebookUserData>();
		public List<FacebookUserProgressData> friendProgressDataList = new List<FacebookUserProgressData>();
		public FacebookUserData playerData;

		public void Overwrite(FacebookUserData newPlayerData, List<FacebookUserData> newFriendDataList,
			List<FacebookUserProgressData> newFriendProgressDataList)
		{
			playerData = newPlayerData;

			if (newFriendDataList != null)
			{
				friendDataList = newFriendDataList;
			}

			if (newFriendProgressDataList != null)
			{
				friendProgressDataList = newFriendProgressDataList;
			}
		}

		public void CleanUp()
		{
			playerData = null;
			friendDataList.Clear();
			friendProgressDataList.Clear();
		}
	}
}
