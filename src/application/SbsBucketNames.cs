/*
 * Bucket names for stored data. COMMAND is capitalized, unlike the other two, and each string is
 * used as written.
 */
namespace alsanor.spiritbubbles.application
{
   public static class SbsBucketNames
   {
      public const string USER_INVENTORY = "user_inventory";
      public const string USER_PROGRESS  = "user_progress";
      public const string COMMAND        = "Command";
   }
}
