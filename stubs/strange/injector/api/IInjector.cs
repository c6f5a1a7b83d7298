// Stands in for StrangeIoC's IInjector: fills the [Inject] members of an object and runs its [PostConstruct] methods.
namespace strange.extensions.injector.api
{
    public interface IInjector
    {
        void Inject(object target);
    }
}
