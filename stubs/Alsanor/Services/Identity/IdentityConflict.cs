// Stands in for the Alsanor identity SDK (Alsanor.Services.Identity): a signed-in account that belongs to another game user, to be settled by the game.
using System;

namespace Alsanor.Services.Identity
{
    public enum IdentityConflictType
    {
        /// <summary>No account was verified on this device before, and the signed-in one belongs to another user.</summary>
        AccountOfOtherUser,
        /// <summary>Another account than the verified one is signed in, and it belongs to another user.</summary>
        AccountChanged
    }

    public class IdentityConflict
    {
        private readonly Action<Passport> _continueWith;

        public IdentityConflictType ConflictType { get; private set; }
        public Passport NewPassport { get; private set; }

        public IdentityConflict(IdentityConflictType conflictType, Passport newPassport, Action<Passport> continueWith)
        {
            ConflictType = conflictType;
            NewPassport = newPassport;
            _continueWith = continueWith;
        }

        /// <summary>
        /// Continuing with NewPassport switches to its user; any other passport keeps the current user.
        /// </summary>
        public void ContinueWith(Passport passport)
        {
            _continueWith(passport);
        }
    }
}
