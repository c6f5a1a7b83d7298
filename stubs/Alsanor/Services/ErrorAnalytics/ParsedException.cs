// Stands in for the Alsanor SDK error report (Alsanor.Services.ErrorAnalytics.ParsedException): one logged error or exception.
using System.Collections.Generic;

namespace Alsanor.Services.ErrorAnalytics
{
    public class ParsedException
    {
        public string errorClass;
        public string errorMessage;
        public string stackTrace;
        public Dictionary<string, object> meta;
    }
}
