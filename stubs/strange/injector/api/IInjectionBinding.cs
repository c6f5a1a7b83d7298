// Stands in for StrangeIoC's IInjectionBinding: how one bound type is answered (new instance, singleton or value).
namespace strange.extensions.injector.api
{
    public interface IInjectionBinding
    {
        IInjectionBinding ToValue(object value);

        IInjectionBinding ToSingleton();

        IInjectionBinding CrossContext();
    }
}
