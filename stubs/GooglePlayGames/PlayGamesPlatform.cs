// Stands in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform): signs in the local player from social.json only when the player asks, and stays signed in until sign-out.
using System;
using Alsanor.ThreadSafe;
using Facebook.Unity;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private const string SESSION_FLAG = "google_play_signed_in";

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public bool IsAuthenticated()
        {
            return LocalSocialSettings.ReadFlag(SESSION_FLAG);
        }

        /// <summary>
        /// A silent sign-in succeeds only for a player who stayed signed in; one the player asked for always succeeds.
        /// The answer comes in the next frame.
        /// </summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            MainThread.Post(() =>
            {
                if (!silent)
                {
                    LocalSocialSettings.WriteFlag(SESSION_FLAG, true);
                }
                Debug.Log("Google Play Games: " + (IsAuthenticated() ? "signed in as " + GetUserId() : "not signed in"));
                callback(IsAuthenticated());
            });
        }

        public string GetUserId()
        {
            return LocalSocialSettings.Load().googlePlay.id;
        }

        public string GetUserDisplayName()
        {
            return LocalSocialSettings.Load().googlePlay.name;
        }

        public void SignOut()
        {
            LocalSocialSettings.WriteFlag(SESSION_FLAG, false);
            Debug.Log("Google Play Games: signed out");
        }
    }
}
