/*
 * Lists tracking environments. NotSet is -1, so Release is 0 and is the value of a default or
 * zero-initialized Environment.
 */
using System;

namespace Alsanor.Tracking.Parameters
{
    public enum Environment
    {
        NotSet = -1,
        Release,
        
        CI,
        Staging,
        Prototype,
        AdHoc
    }
}
