// Stands in for StrangeIoC's [PostConstruct] attribute: marks a method the injector calls once the injection is done.
using System;

[AttributeUsage(AttributeTargets.Method, Inherited = true)]
public class PostConstructAttribute : Attribute
{
}
