// Stands in for the Alsanor SDK thread-safe clock (Alsanor.ThreadSafe.Time): the wall clock in UTC.
using System;

namespace Alsanor.ThreadSafe
{
    public static class Time
    {
        public static DateTime UtcNow()
        {
            return DateTime.UtcNow;
        }
    }
}
