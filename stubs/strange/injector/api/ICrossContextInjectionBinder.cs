// Stands in for StrangeIoC's ICrossContextInjectionBinder: a context's binder that falls back to the bindings shared across contexts.
namespace strange.extensions.injector.api
{
    public interface ICrossContextInjectionBinder : IInjectionBinder
    {
    }
}
