using System;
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

        public bool isPlayer;

        public int Score { get; private set; }

        public void SetupFromUserData(FacebookUserData userData, int score, bool isPlayer)
        {
            throw new NotImplementedException("J35");
        }

        public void SetPlace(int place)
        {
            throw new NotImplementedException("J35");
        }
    }
}
