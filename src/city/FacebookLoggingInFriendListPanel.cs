/*
 * Logging-in panel for the friend list; after the base setup it shows the player's score from the
 * score data, formatted as a number.
 */
using TMPro;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class FacebookLoggingInFriendListPanel : FacebookLoggingInPanel
	{
		public TextMeshProUGUI scoreLabel;

		protected override void OnConfigure()
		{
			base.OnConfigure();
			var dataProvider = FacebookUIDataProvider;
			scoreLabel.text = L.FormatNumber(dataProvider.scoreData.score);
		}
	}
}
