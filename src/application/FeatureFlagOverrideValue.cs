/*
 * Local override for a remote feature flag. FollowRemote is 0 and the default, so an unset value
 * follows the remote flag.
 */
namespace alsanor.spiritbubbles.application
{
   public enum FeatureFlagOverrideValue
   {
      FollowRemote,
      ForceEnabled,
      ForceDisabled
   }
}
