// Stands in for StrangeIoC's [Inject] attribute: marks a property or field the injector fills from the bindings.
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
public class InjectAttribute : Attribute
{
}
