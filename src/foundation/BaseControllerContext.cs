using System.Collections.Generic;
using strange.extensions.context.impl;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Context that binds the shared infrastructure, then creates its controllers. Each controller
    /// is bound by its own type, injected and post-constructed once all bindings exist.
    /// </summary>
    public abstract class BaseControllerContext : Context
    {
        private List<BaseController> _controllers = new List<BaseController>();

        protected BaseControllerContext(ContextView contextView) : base(contextView)
        {
        }

        public override void Start()
        {
            base.Start();

            _controllers = CreateControllers();
            foreach (BaseController controller in _controllers)
            {
                injectionBinder.Bind(controller.GetType()).ToValue(controller);
            }
            foreach (BaseController controller in _controllers)
            {
                injectionBinder.injector.Inject(controller);
                controller.PostConstruct();
            }
        }

        /// <summary>
        /// Called when the context view is destroyed. Controllers are deconstructed in reverse
        /// order of creation.
        /// </summary>
        public void OnRemove()
        {
            for (int i = _controllers.Count - 1; i >= 0; i--)
            {
                _controllers[i].Deconstruct();
            }
            _controllers.Clear();
        }

        protected abstract List<BaseController> CreateControllers();

        protected override void mapBindings()
        {
            injectionBinder.Bind<CommandFactory>().ToSingleton();
        }
    }
}
