namespace alsanor.spiritbubbles.application
{
   public enum FeatureFlagOverrideValue
   {
      NoChange,
      ForceEnabled,
      ForceDisabled
   }
}
