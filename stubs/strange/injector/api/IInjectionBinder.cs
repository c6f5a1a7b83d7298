// Stands in for StrangeIoC's IInjectionBinder: binds types to how their instances are got, and hands them out.
using System;

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder
    {
        IInjector injector { get; }

        IInjectionBinding Bind<T>();

        IInjectionBinding Bind(Type type);

        T GetInstance<T>();
    }
}
