/*
 * Logged-out state panel whose button starts a Facebook login.
 */
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
	public class FacebookLoggedOutPanel : BaseFacebookStatePanel
	{
		public Button button;

		protected override void OnConfigure()
		{
			button.AddClickListener(HandleButtonClick);
		}

		private void HandleButtonClick()
		{
			var dataProvider = FacebookUIDataProvider;
			// Login starts only from LoggedOut, so a click while a login is already running is
			// logged and ignored.
			if (dataProvider.facebookService.LoginState == LoginState.LoggedOut)
			{
				var dataProvider1 = FacebookUIDataProvider;
				dataProvider1.facebookService.Login();
			}
			else
			{
				SBDebug.LogWarning("Rejecting facebook login attempt because of wrong login state",
					"state = " + FacebookUIDataProvider.facebookService.LoginState);
			}
		}
	}
}
