// Stands in for the Alsanor game server client (Alsanor.Services.SBS): a local server whose users, links and buckets are files in the save folder.
using System;
using System.Collections.Generic;
using Alsanor.Services.Identity;
using Alsanor.Services.Payment;
using Promises;
using UnityEngine;

namespace Alsanor.Services
{
    public static partial class SBS
    {
        public const string FACEBOOK_PROVIDER_ID = "facebook";

        public static readonly IIdentityServiceIntegration IdentityServiceIntegration = new SbsIdentityServiceIntegration();
        public static readonly ISbsPaymentValidation PaymentValidation = new SbsPaymentValidation();

        public static string environmentId { get; private set; }
        public static string productVersion { get; private set; }

        public static void Init(string environmentId, bool appStoreTracking, string productVersion)
        {
            SBS.environmentId = environmentId;
            SBS.productVersion = productVersion;
            Debug.Log("SBS: init " + environmentId + " version " + productVersion + " app store tracking " + appStoreTracking);
        }

        public static class Authentication
        {
            private static string _authenticatedSaveFolder;

            public static bool IsAuthenticated()
            {
                return _authenticatedSaveFolder == Application.persistentDataPath && SbsUsers.CurrentUserId != null;
            }

            public static Alsanor.Services.Authentication.UserContext GetUserContext()
            {
                return new Alsanor.Services.Authentication.UserContext
                {
                    user_id = IsAuthenticated() ? SbsUsers.CurrentUserId : null,
                    device_id = DeviceInfo.DeviceId.uniqueIdentifier
                };
            }

            /// <summary>
            /// The first authentication in a save folder makes a new user; later ones find it again. The promise is
            /// fulfilled before this returns.
            /// </summary>
            public static Promise<bool> AuthenticateAsync(string platform_secret)
            {
                if (SbsUsers.CurrentUserId == null)
                {
                    SbsUsers.SwitchToNewUser();
                }
                _authenticatedSaveFolder = Application.persistentDataPath;
                Debug.Log("SBS: authenticated user " + SbsUsers.CurrentUserId);
                var promise = new Promise<bool>();
                promise.Fulfill(true);
                return promise;
            }
        }

        public static class KeyValueStore
        {
            /// <summary>
            /// Answers with the entries of the users whose Facebook accounts are linked; the promise is fulfilled
            /// before this returns.
            /// </summary>
            public static Promise<List<Alsanor.Services.KeyValueStore.SbsKeyValueStoreFbData>> ReadFromBucketWithFacebookIdsAsync(
                string bucket, List<string> facebookIds)
            {
                Dictionary<string, string> entries = SbsFiles.Read<Dictionary<string, string>>(BucketFileName(bucket));
                var result = new List<Alsanor.Services.KeyValueStore.SbsKeyValueStoreFbData>();
                foreach (string facebookId in facebookIds)
                {
                    var passport = new Passport { ProviderId = FACEBOOK_PROVIDER_ID, UserId = facebookId };
                    string userId = IdentityServiceIntegration.GetLinkedUserId(passport);
                    string data;
                    if (userId != null && entries.TryGetValue(userId, out data))
                    {
                        result.Add(new Alsanor.Services.KeyValueStore.SbsKeyValueStoreFbData
                        {
                            fb_id = facebookId,
                            data = new Core.Data.JsonSerializedSBSData(data)
                        });
                    }
                }
                var promise = new Promise<List<Alsanor.Services.KeyValueStore.SbsKeyValueStoreFbData>>();
                promise.Fulfill(result);
                return promise;
            }

            /// <summary>The current user's entry in the bucket, null when there is none; fulfilled before this returns.</summary>
            public static Promise<Core.Data.JsonSerializedSBSData> ReadFromBucketAsync(string bucket)
            {
                Dictionary<string, string> entries = SbsFiles.Read<Dictionary<string, string>>(BucketFileName(bucket));
                string data;
                var promise = new Promise<Core.Data.JsonSerializedSBSData>();
                promise.Fulfill(entries.TryGetValue(Authentication.GetUserContext().user_id ?? string.Empty, out data)
                    ? new Core.Data.JsonSerializedSBSData(data)
                    : null);
                return promise;
            }

            /// <summary>Replaces the current user's entry in the bucket; fails when no user is authenticated.</summary>
            public static Promise<bool> WriteToBucketAsync(string bucket, Core.Data.JsonSerializedSBSData data)
            {
                var promise = new Promise<bool>();
                string userId = Authentication.GetUserContext().user_id;
                if (userId == null)
                {
                    promise.Fail(new InvalidOperationException("SBS: not authenticated"));
                    return promise;
                }
                Dictionary<string, string> entries = SbsFiles.Read<Dictionary<string, string>>(BucketFileName(bucket));
                entries[userId] = data.Serialize();
                SbsFiles.Write(BucketFileName(bucket), entries);
                promise.Fulfill(true);
                return promise;
            }

            private static string BucketFileName(string bucket)
            {
                return "bucket_" + bucket + ".json";
            }
        }
    }

    internal static class SbsUsers
    {
        private const string FILE_NAME = "user.json";

        public static string CurrentUserId
        {
            get { return SbsFiles.Read<SbsUser>(FILE_NAME).user_id; }
        }

        public static void SwitchToUser(string userId)
        {
            SbsFiles.Write(FILE_NAME, new SbsUser { user_id = userId });
            Debug.Log("SBS: switched to user " + userId);
        }

        public static string SwitchToNewUser()
        {
            string userId = Guid.NewGuid().ToString("N");
            SwitchToUser(userId);
            return userId;
        }

        private class SbsUser
        {
            public string user_id;
        }
    }
}
