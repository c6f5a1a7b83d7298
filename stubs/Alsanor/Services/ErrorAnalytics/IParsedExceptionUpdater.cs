// Stands in for the Alsanor SDK error report hook (Alsanor.Services.ErrorAnalytics.IParsedExceptionUpdater).
namespace Alsanor.Services.ErrorAnalytics
{
    public interface IParsedExceptionUpdater
    {
        void UpdateParsedException(ParsedException parsedException);
    }
}
