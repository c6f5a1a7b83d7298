/*
 * Log severities with explicit values rising from Debug 1 to Error 4. Silent 5 is highest, and
 * NotSet 0 is the default.
 */
namespace Dradeto.Alsanor.SDK.Logging
{
   public enum SeverityId
   {
      NotSet = 0,
      Debug = 1,
      Info = 2,
      Warning = 3,
      Error = 4,
      Silent = 5 
   }
}
