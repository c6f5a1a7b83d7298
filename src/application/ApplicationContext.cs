/*
 * Builds the root application context: it hands the base context four controllers to create and
 * binds five models as cross-context singletons, so every context sharing this injector sees one
 * instance of each.
 */
using strange.extensions.context.impl;
using alsanor.spiritbubbles.foundation;
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace alsanor.spiritbubbles.application
{

    public class ApplicationContext : BaseControllerContext
    {

        public ApplicationContext(foundation.ContextView contextView) : base(contextView)
        {

        }

        /// <summary>
        /// The controllers are returned to the base context in the order they are added here.
        /// </summary>
        protected override List<BaseController> CreateControllers()
        {
            List<BaseController> controllers = new List<BaseController>();

            controllers.Add(new ApplicationController());
            controllers.Add(new FacebookController());
            controllers.Add(new LivesController());
            controllers.Add(new LocalNotificationsController());

            return controllers;
        }

        protected override void mapBindings()
        {
            // Base bindings are mapped first, and the model bindings below are added on top of
            // them.
            base.mapBindings();

            injectionBinder.Bind<ApplicationSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserDataModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<CommandBucketModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ContextModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<FacebookModel>().ToSingleton().CrossContext();
        }
    }
}
