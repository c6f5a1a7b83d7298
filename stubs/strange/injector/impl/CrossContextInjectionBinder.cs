// Stands in for StrangeIoC's CrossContextInjectionBinder: a context's own bindings first, then the ones shared across contexts.
using System;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
    public class CrossContextInjectionBinder : InjectionBinder, ICrossContextInjectionBinder
    {
        private readonly InjectionBinder _crossContextBinder;

        public CrossContextInjectionBinder(InjectionBinder crossContextBinder)
        {
            _crossContextBinder = crossContextBinder;
        }

        internal override InjectionBinder crossContextBinder
        {
            get { return _crossContextBinder; }
        }

        internal override InjectionBinding GetBinding(Type type)
        {
            return base.GetBinding(type) ?? _crossContextBinder.GetBinding(type);
        }
    }
}
