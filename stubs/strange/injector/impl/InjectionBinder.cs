// Stands in for StrangeIoC's InjectionBinder: holds the bindings by type and hands out their instances, injected.
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
    public class InjectionBinder : IInjectionBinder
    {
        private readonly Dictionary<Type, InjectionBinding> _bindings = new Dictionary<Type, InjectionBinding>();
        private readonly Injector _injector;

        public InjectionBinder()
        {
            _injector = new Injector(this);
        }

        public IInjector injector
        {
            get { return _injector; }
        }

        internal virtual InjectionBinder crossContextBinder
        {
            get { return this; }
        }

        public IInjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IInjectionBinding Bind(Type type)
        {
            InjectionBinding binding = new InjectionBinding(this, type);
            Register(type, binding);
            return binding;
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T));
        }

        internal object GetInstance(Type type)
        {
            InjectionBinding binding = GetBinding(type);
            if (binding == null)
            {
                throw new InjectionException("No binding for " + type.FullName + ".");
            }
            return binding.GetInstance(this);
        }

        internal virtual InjectionBinding GetBinding(Type type)
        {
            InjectionBinding binding;
            _bindings.TryGetValue(type, out binding);
            return binding;
        }

        internal void Register(Type type, InjectionBinding binding)
        {
            _bindings[type] = binding;
        }

        internal void Unregister(Type type, InjectionBinding binding)
        {
            InjectionBinding current;
            if (_bindings.TryGetValue(type, out current) && current == binding)
            {
                _bindings.Remove(type);
            }
        }
    }
}
