/*
 * Builds the city context's controllers and its injection bindings. CreateControllers returns four
 * controllers in a fixed order. mapBindings adds city-wide singletons on top of the base bindings,
 * so every injection of those types in this context shares one instance.
 */
using System.Collections.Generic;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {
  // Application logic for City
  public class CityContext : BaseControllerContext {
    public CityContext(ContextView contextView) : base(contextView) {
    }

    protected override List<BaseController> CreateControllers() {
      List<BaseController> controllers = new List<BaseController>();

      controllers.Add(new CityMapController());
      controllers.Add(new CityUIController());
      controllers.Add(new IdentityChangeListenerController());
      controllers.Add(new DailyChallengeController());

      return controllers;
    }

    protected override void mapBindings() {
      base.mapBindings();

      // singletons
      injectionBinder.Bind<CitySignals>().ToSingleton();
      injectionBinder.Bind<CityModel>().ToSingleton();
      injectionBinder.Bind<alsanor.spiritbubbles.application.ModalDialogModel>().ToSingleton();
      injectionBinder.Bind<CityTutorialsModel>().ToSingleton();
      injectionBinder.Bind<FactoryResourceCalculator>().ToSingleton();
      injectionBinder.Bind<alsanor.spiritbubbles.application.AuxEnginesHolder>().ToSingleton();
      // Bound to one instance created here rather than one built by the binder.
      injectionBinder.Bind<IBuildingSpriteHelper>().ToValue(new BuildingSpriteHelper());
    }
  }
}
