/*
 * Bundles the Facebook service, the Facebook model, the user data and the score to show, so one
 * value can be passed to every Facebook panel. It is a struct, so each copy is separate, but the
 * services and models inside are shared references.
 */
using Assets.Scripts.Application.Social.Facebook;

namespace alsanor.spiritbubbles.application
{
	public struct FacebookUIDataProvider
	{
		public IFacebookService facebookService;
		public FacebookModel facebookModel;
		public UserDataModel userDataModel;
		public FacebookUIScoreData scoreData;

		public FacebookUIDataProvider(IFacebookService facebookService, FacebookModel facebookModel, UserDataModel userDataModel, FacebookUIScoreData scoreData)
		{
			this.facebookService = facebookService;
			this.facebookModel = facebookModel;
			this.userDataModel = userDataModel;
			this.scoreData = scoreData;
		}
	}
}
