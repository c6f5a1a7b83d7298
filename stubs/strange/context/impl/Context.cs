// Stands in for StrangeIoC's Context: owns an injection binder; the first context's cross-context bindings are shared with every later one.
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using UnityEngine;

namespace strange.extensions.context.impl
{
    public abstract class Context
    {
        public static Context firstContext;

        private readonly CrossContextInjectionBinder _injectionBinder;

        protected Context(MonoBehaviour view)
        {
            if (firstContext == null)
            {
                firstContext = this;
                _injectionBinder = new CrossContextInjectionBinder(new InjectionBinder());
            }
            else
            {
                _injectionBinder = new CrossContextInjectionBinder(firstContext._injectionBinder.crossContextBinder);
            }
            _injectionBinder.Bind<IInjectionBinder>().ToValue(_injectionBinder);
            ContextView contextView = view as ContextView;
            if (contextView != null)
            {
                contextView.context = this;
            }
        }

        public ICrossContextInjectionBinder injectionBinder
        {
            get { return _injectionBinder; }
        }

        /// <summary>
        /// mapBindings runs only when Start is called; StrangeIoC's Context calls Start from its
        /// constructor unless it is set to start manually.
        /// </summary>
        public virtual void Start()
        {
            mapBindings();
        }

        protected abstract void mapBindings();
    }
}
