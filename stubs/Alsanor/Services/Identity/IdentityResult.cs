// Stands in for the Alsanor identity SDK (Alsanor.Services.Identity): how a validation of the primary identity ended.
namespace Alsanor.Services.Identity
{
    public enum IdentityResult
    {
        IdentityVerified,
        IdentityVerifiedFirstTime,
        IdentityChanged,
        IdentityChangedToNew,
        IdentityChangedFromNone,
        IdentityUnverified,
        NoPrimaryIdentity
    }
}
