// Stands in for StrangeIoC's InjectionBinding: answers one bound type with a new instance, a singleton or a value.
using System;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
    public class InjectionBinding : IInjectionBinding
    {
        private readonly Type _type;
        private InjectionBinder _binder;
        private bool _isSingleton;
        private bool _isValue;
        private bool _isValueInjected;
        private object _value;
        private object _singleton;

        public InjectionBinding(InjectionBinder binder, Type type)
        {
            _binder = binder;
            _type = type;
        }

        public IInjectionBinding ToValue(object value)
        {
            _isValue = true;
            _isSingleton = false;
            _isValueInjected = false;
            _value = value;
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            _isSingleton = true;
            _isValue = false;
            return this;
        }

        public IInjectionBinding CrossContext()
        {
            InjectionBinder sharedBinder = _binder.crossContextBinder;
            if (sharedBinder != _binder)
            {
                _binder.Unregister(_type, this);
                sharedBinder.Register(_type, this);
                _binder = sharedBinder;
            }
            return this;
        }

        internal object GetInstance(InjectionBinder requester)
        {
            if (_isValue)
            {
                if (!_isValueInjected)
                {
                    _isValueInjected = true;
                    if (_value != null && !Injector.IsInjected(_value))
                    {
                        requester.injector.Inject(_value);
                    }
                }
                return _value;
            }

            if (_isSingleton)
            {
                if (_singleton == null)
                {
                    _singleton = CreateInstance();
                    requester.injector.Inject(_singleton);
                }
                return _singleton;
            }

            object instance = CreateInstance();
            requester.injector.Inject(instance);
            return instance;
        }

        private object CreateInstance()
        {
            if (_type.IsAbstract || _type.IsInterface)
            {
                throw new InjectionException("Can't create an instance of " + _type.FullName + ": it is bound to no value and is abstract or an interface.");
            }
            try
            {
                // Only a constructor without parameters, public or not, is used; StrangeIoC picks
                // a constructor and fills its parameters from the bindings.
                return Activator.CreateInstance(_type, true);
            }
            catch (MissingMethodException e)
            {
                throw new InjectionException("Can't create an instance of " + _type.FullName + ": it has no constructor without parameters.", e);
            }
        }
    }
}
