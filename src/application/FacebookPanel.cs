/*
 * Switches between the logged-out, logging-in and logged-in sub-panels according to the Facebook
 * login state. Configure must run first, since it stores the data provider and passes it to all
 * three panels.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
	public class FacebookPanel : MonoBehaviour
	{
		public FacebookLoggedOutPanel loggedOutPanel;
		public FacebookLoggingInPanel loggingInPanel;
		public FacebookLoggedInPanel loggedInPanel;

		private FacebookUIDataProvider _facebookDataProvider;

		public void Configure(FacebookUIDataProvider facebookDataProvider)
		{
			_facebookDataProvider = facebookDataProvider;

			loggedOutPanel.Configure(facebookDataProvider);
			loggingInPanel.Configure(facebookDataProvider);
			loggedInPanel.Configure(facebookDataProvider);
		}

		private void Update()
		{
			var currentState = _facebookDataProvider.facebookService.LoginState;
			loggedOutPanel.gameObject.SetActive(currentState == LoginState.LoggedOut);
			loggingInPanel.gameObject.SetActive(currentState == LoginState.LoggingIn);
			loggedInPanel.gameObject.SetActive(currentState == LoginState.LoggedIn);
		}
	}
}
