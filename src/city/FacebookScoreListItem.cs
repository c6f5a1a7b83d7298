using TMPro;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// One row of the start-level dialog's leaderboard: a player or friend with a level's
    /// highscore and place.
    /// </summary>
    public class FacebookScoreListItem : MonoBehaviour
    {
        public FacebookProfilePicture profilePicture;
        public TextMeshProUGUI nameLabel;
        public TextMeshProUGUI scoreLabel;
        public TextMeshProUGUI placeLabel;

        public bool isPlayer;

        public int Score { get; private set; }

        public void SetupFromUserData(FacebookUserData userData, int score, bool isPlayer)
        {
            this.isPlayer = isPlayer;
            Score = score;
            nameLabel.text = userData.Name;
            scoreLabel.text = L.FormatNumber(score);
            profilePicture.SetUserId(userData.UserId);
        }

        public void SetPlace(int place)
        {
            placeLabel.text = L.FormatNumber(place);
        }
    }
}
