using System;
using strange.extensions.injector.api;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Builds a new command on every call and injects it from the context that owns this factory.
    /// </summary>
    public class CommandFactory
    {
        [Inject]
        public IInjectionBinder _injectionBinder { private get; set; }

        public T Get<T>()
        {
            return (T)Get(typeof(T));
        }

        public object Get(Type commandType)
        {
            object command = Activator.CreateInstance(commandType);
            _injectionBinder.injector.Inject(command);
            return command;
        }
    }
}
