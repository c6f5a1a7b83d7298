// Stands in for the Alsanor identity SDK (Alsanor.Services.Identity.IdentityService): checks the signed-in accounts against the game user and reports the outcome or a conflict.
using System;
using System.Collections.Generic;
using System.IO;
using Alsanor.Lambda.Control.Monad;

namespace Alsanor.Services.Identity
{
    public class IdentityService
    {
        private const string FILE_NAME = "alsanor_identity.json";

        private readonly IIdentityServiceIntegration _integration;
        private readonly PrimaryIdentityProvider _primaryIdentityProvider;
        private readonly List<IIdentityProvider> _identityProviders;
        private readonly Action<Either<IdentityResult, IdentityConflict>> _identityDelegate;
        private readonly string _filePath;

        public IdentityService(IIdentityServiceIntegration integration, PrimaryIdentityProvider primaryIdentityProvider,
            List<IIdentityProvider> identityProviders, Action<Either<IdentityResult, IdentityConflict>> IdentityDelegate,
            string baseLocation)
        {
            _integration = integration;
            _primaryIdentityProvider = primaryIdentityProvider;
            _identityProviders = identityProviders ?? new List<IIdentityProvider>();
            _identityDelegate = IdentityDelegate;
            _filePath = Path.Combine(baseLocation, FILE_NAME);
        }

        /// <summary>
        /// The primary provider decides the game user; the other providers' accounts are linked to that user when they
        /// belong to no one yet. The delegate receives the result, or a conflict whose ContinueWith delivers the result.
        /// </summary>
        public void ValidateIdentities()
        {
            _primaryIdentityProvider.Provider.Authenticate(identity =>
            {
                LinkSecondaryIdentities();
                if (!identity.HasValue)
                {
                    Deliver(LoadVerifiedPassport() == null ? IdentityResult.NoPrimaryIdentity : IdentityResult.IdentityUnverified);
                    return;
                }
                ValidatePrimary(identity.Value.Passport);
            });
        }

        private void ValidatePrimary(Passport passport)
        {
            Passport verified = LoadVerifiedPassport();
            string linkedUserId = _integration.GetLinkedUserId(passport);
            string currentUserId = _integration.CurrentUserId;

            if (linkedUserId == null)
            {
                if (verified != null && !verified.IsSameAccount(passport))
                {
                    _integration.SwitchToNewUser();
                    Accept(passport);
                    Deliver(IdentityResult.IdentityChangedToNew);
                    return;
                }
                Accept(passport);
                Deliver(verified == null ? IdentityResult.IdentityVerifiedFirstTime : IdentityResult.IdentityVerified);
                return;
            }
            if (linkedUserId == currentUserId)
            {
                bool isFirstTime = verified == null;
                SaveVerifiedPassport(passport);
                Deliver(isFirstTime ? IdentityResult.IdentityVerifiedFirstTime : IdentityResult.IdentityVerified);
                return;
            }

            IdentityConflictType conflictType = verified == null ? IdentityConflictType.AccountOfOtherUser : IdentityConflictType.AccountChanged;
            var conflict = new IdentityConflict(conflictType, passport, chosen =>
            {
                if (passport.IsSameAccount(chosen))
                {
                    _integration.SwitchToUser(linkedUserId);
                    SaveVerifiedPassport(passport);
                    Deliver(conflictType == IdentityConflictType.AccountOfOtherUser ? IdentityResult.IdentityChangedFromNone : IdentityResult.IdentityChanged);
                }
                else
                {
                    Deliver(IdentityResult.IdentityUnverified);
                }
            });
            _identityDelegate(Either<IdentityResult, IdentityConflict>.Right(conflict));
        }

        private void LinkSecondaryIdentities()
        {
            foreach (IIdentityProvider provider in _identityProviders.ToArray())
            {
                provider.Authenticate(identity =>
                {
                    if (identity.HasValue && _integration.GetLinkedUserId(identity.Value.Passport) == null)
                    {
                        _integration.Link(identity.Value.Passport, _integration.CurrentUserId);
                    }
                });
            }
        }

        private void Accept(Passport passport)
        {
            _integration.Link(passport, _integration.CurrentUserId);
            SaveVerifiedPassport(passport);
        }

        private void Deliver(IdentityResult result)
        {
            _identityDelegate(Either<IdentityResult, IdentityConflict>.Left(result));
        }

        private Passport LoadVerifiedPassport()
        {
            return File.Exists(_filePath) ? LitJSON.JsonMapper.ToObject<Passport>(File.ReadAllText(_filePath)) : null;
        }

        private void SaveVerifiedPassport(Passport passport)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
            File.WriteAllText(_filePath, LitJSON.JsonMapper.ToJson(passport));
        }
    }
}
