// Stands in for the Alsanor game server's identity links: which game user each account belongs to, in a file of the save folder.
using System.Collections.Generic;
using Alsanor.Services.Identity;

namespace Alsanor.Services
{
    internal class SbsIdentityServiceIntegration : IIdentityServiceIntegration
    {
        private const string FILE_NAME = "identity_links.json";

        public string CurrentUserId
        {
            get { return SbsUsers.CurrentUserId; }
        }

        public string GetLinkedUserId(Passport passport)
        {
            string userId;
            return SbsFiles.Read<Dictionary<string, string>>(FILE_NAME).TryGetValue(KeyOf(passport), out userId) ? userId : null;
        }

        public void Link(Passport passport, string userId)
        {
            Dictionary<string, string> links = SbsFiles.Read<Dictionary<string, string>>(FILE_NAME);
            links[KeyOf(passport)] = userId;
            SbsFiles.Write(FILE_NAME, links);
        }

        public void SwitchToUser(string userId)
        {
            SbsUsers.SwitchToUser(userId);
        }

        public string SwitchToNewUser()
        {
            return SbsUsers.SwitchToNewUser();
        }

        private static string KeyOf(Passport passport)
        {
            return passport.ProviderId + "/" + passport.UserId;
        }
    }
}
