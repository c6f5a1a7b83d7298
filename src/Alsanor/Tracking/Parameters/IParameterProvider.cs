/*
 * Lets an object add its own entries to a tracking dictionary that the caller creates and passes
 * in.
 */
using System.Collections.Generic;

namespace Alsanor.Tracking.Parameters
{
    public interface IParameterProvider
    {
        void AddParametersTo(Dictionary<string, object> data);
    }
}
