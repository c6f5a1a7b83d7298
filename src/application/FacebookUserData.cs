/*
 * Plain data holders for a Facebook user and for that user's loaded progress. Both properties can
 * be set only through the constructors; the parameterless constructors leave them null.
 */
namespace alsanor.spiritbubbles.application
{
	public class FacebookUserData
	{
		public FacebookUserData()
		{
		}

		public FacebookUserData(string userId, string name)
		{
			UserId = userId;
			Name = name;
		}

		public string UserId { get; private set; }
		
		public string Name { get; private set; }
	}

	public class FacebookUserProgressData
	{
		public FacebookUserProgressData()
		{
		}

		public FacebookUserProgressData(FacebookUserData userData, UserProgress progress)
		{
			FacebookUserData = userData;
			Progress = progress;
		}

		public FacebookUserData FacebookUserData { get; private set; }
		public UserProgress Progress { get; private set; }
	}
}
