/*
 * Delegate for a log sink, receiving each message together with its SeverityId.
 */
namespace Dradeto.Alsanor.SDK.Logging
{
   public delegate void LogHandler(string message, SeverityId severity);
}
