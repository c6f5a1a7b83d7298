/*
 * Value pair of a level location and a score, stored as given; the Facebook panels read it to pick
 * which level's highscores to list and which score to show.
 */
using alsanor.spiritbubbles.city;

namespace Assets.Scripts.Application.Social.Facebook
{
	public struct FacebookUIScoreData
	{
		public NodePath nodePath;
		public int score;

		public FacebookUIScoreData(NodePath nodePath, int score)
		{
			this.nodePath = nodePath;
			this.score = score;
		}
	}
}
