// Stands in for StrangeIoC's InjectionException: thrown when a type is asked for that has no binding or can't be built.
using System;

namespace strange.extensions.injector.impl
{
    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message)
        {
        }

        public InjectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
