/*
 * Logged-in state panel whose button logs the player out of Facebook.
 */
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
	public class FacebookLoggedInPanel : BaseFacebookStatePanel
	{
		public Button button;

		protected override void OnConfigure()
		{
			if (button != null)
				button.AddClickListener(HandleButtonClick);
		}

		private void HandleButtonClick()
		{
			var dataProvider = FacebookUIDataProvider;
			// Logout runs only when the service reports LoggedIn; in any other state the click
			// just logs a warning.
			if (dataProvider.facebookService.LoginState == LoginState.LoggedIn)
			{
				var dataProvider1 = FacebookUIDataProvider;
				dataProvider1.facebookService.Logout();
			}
			else
			{
				SBDebug.LogWarning("Rejecting facebook logout attempt because of wrong login state",
					"state = " + FacebookUIDataProvider.facebookService.LoginState);
			}
		}
	}
}
