// Stands in for the Facebook SDK (Facebook.Unity.FB): login only when asked, and Graph answers from the local player in social.json.
using System;
using System.Collections.Generic;
using Alsanor.ThreadSafe;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result);

    public enum HttpMethod
    {
        GET,
        POST
    }

    public static class FB
    {
        private const string SESSION_FLAG = "facebook_logged_in";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            // Here it is a flag file that outlasts restarts and needs no Init, rather than the
            // SDK's check of its current access token.
            get { return LocalSocialSettings.ReadFlag(SESSION_FLAG); }
        }

        public static void Init(string appId, bool cookie, bool logging, bool status, bool xfbml, bool frictionlessRequests,
            string authResponse, string jsSDKLocale, Action<bool> onHideUnity, InitDelegate onInitComplete)
        {
            FacebookSettings.AppId = appId;
            IsInitialized = true;
            Debug.Log("Facebook: init " + appId);
            // The callback runs before Init returns and onHideUnity never runs, whereas the SDK
            // calls back once it is ready.
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("Facebook: activate app");
        }

        /// <summary>
        /// The player asked for it, so it signs in as the local player; the answer comes in the next frame.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // Permissions are ignored and no dialog shows: login always succeeds with a random
            // token, and is never failed or cancelled as it can be in the SDK.
            LocalSocialSettings.WriteFlag(SESSION_FLAG, true);
            AccessToken.CurrentAccessToken = new AccessToken(LocalSocialSettings.Load().facebook.id, Guid.NewGuid().ToString("N"));
            Debug.Log("Facebook: logged in as " + AccessToken.CurrentAccessToken.UserId);
            MainThread.Post(() => callback(new LoginResult()));
        }

        public static void LogOut()
        {
            LocalSocialSettings.WriteFlag(SESSION_FLAG, false);
            AccessToken.CurrentAccessToken = null;
            Debug.Log("Facebook: logged out");
        }

        /// <summary>
        /// Answers "me" and "ID/picture" queries in the next frame.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            GraphResult result = Answer(query);
            MainThread.Post(() => callback(result));
        }

        private static GraphResult Answer(string query)
        {
            if (!IsLoggedIn)
            {
                return new GraphResult { Error = "Not logged in" };
            }
            LocalFacebookUser player = LocalSocialSettings.Load().facebook;
            // The method is ignored and nothing is fetched: "me" gives id, first_name and friends
            // whatever fields are asked for, and "ID/picture?width=50&height=50" gives a blank 50
            // by 50 texture when ID is the player or a friend.
            string[] pathAndQuery = query.TrimStart('/').Split('?');
            string[] path = pathAndQuery[0].Split('/');
            if (path.Length == 1 && path[0] == "me")
            {
                return new GraphResult { ResultDictionary = ToDictionary(player) };
            }
            if (path.Length == 2 && path[1] == "picture")
            {
                if (path[0] != player.id && !player.friends.Exists(f => f.id == path[0]))
                {
                    return new GraphResult { Error = "Unknown user " + path[0] };
                }
                string parameters = pathAndQuery.Length > 1 ? pathAndQuery[1] : string.Empty;
                return new GraphResult { Texture = new Texture2D(QueryInt(parameters, "width"), QueryInt(parameters, "height")) };
            }
            return new GraphResult { Error = "Unsupported query " + query };
        }

        private static Dictionary<string, object> ToDictionary(LocalFacebookUser user)
        {
            var friends = new List<object>();
            foreach (LocalFacebookUser friend in user.friends)
            {
                friends.Add(new Dictionary<string, object> { { "id", friend.id }, { "first_name", friend.first_name } });
            }
            return new Dictionary<string, object>
            {
                { "id", user.id },
                { "first_name", user.first_name },
                { "friends", new Dictionary<string, object> { { "data", friends } } }
            };
        }

        private static int QueryInt(string parameters, string name)
        {
            foreach (string parameter in parameters.Split('&'))
            {
                string[] pair = parameter.Split('=');
                int value;
                if (pair.Length == 2 && pair[0] == name && int.TryParse(pair[1], out value))
                {
                    return value;
                }
            }
            return 0;
        }
    }

    public static class FacebookSettings
    {
        public static string AppId { get; internal set; }
    }

    public class AccessToken
    {
        private static AccessToken _current;

        internal AccessToken(string userId, string tokenString)
        {
            UserId = userId;
            TokenString = tokenString;
        }

        public string UserId { get; private set; }
        public string TokenString { get; private set; }

        /// <summary>
        /// A login kept from an earlier run gets a fresh token for the local player.
        /// </summary>
        public static AccessToken CurrentAccessToken
        {
            get
            {
                if (_current == null && FB.IsLoggedIn)
                {
                    _current = new AccessToken(LocalSocialSettings.Load().facebook.id, Guid.NewGuid().ToString("N"));
                }
                else if (!FB.IsLoggedIn)
                {
                    _current = null;
                }
                return _current;
            }
            internal set { _current = value; }
        }
    }

    public interface ILoginResult
    {
    }

    public interface IGraphResult
    {
        Texture2D Texture { get; }
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    internal class LoginResult : ILoginResult
    {
    }

    internal class GraphResult : IGraphResult
    {
        public Texture2D Texture { get; set; }
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
    }
}
