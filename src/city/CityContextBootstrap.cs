/*
 * Creates the city context when the scene object wakes and binds the inspector-assigned scene
 * objects as fixed values. It then starts the context, injects the city root and calls its
 * OnPostConstruct. The coroutine runner, description configs and engines are bound before Start so
 * they are already available when the context starts. The CityRoot is bound and injected only
 * after the context has started.
 */
using strange.extensions.injector.api;
using Alsanor.Signals;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city {
  public class CityContextBootstrap : ChildContextBootstrap {
    public CoroutineRunner coroutineRunner;
    public CityRoot cityRoot;
    public BlockInputEngine blockInputEngine;

    [Header("Engines")]
    public CityEngine cityEngine;

    [Header("Description configs")]
    public FactoryDescriptionConfig factoryDescriptions;
    public BuilderDescriptionsConfig builderDescriptions;

    private IInjectionBinder _injectionBinder;

    protected override void OnAwake() {
      CityContext context = new CityContext(this);
      base.context = context;
      _injectionBinder = context.injectionBinder;

      _injectionBinder.Bind<CoroutineRunner>().ToValue(coroutineRunner);

      _injectionBinder.Bind<IFactoryDescriptionConfig>().ToValue(factoryDescriptions);
      _injectionBinder.Bind<IBuilderDescriptionsConfig>().ToValue(builderDescriptions);

      BindEngines();

      base.context.Start();

      _injectionBinder.Bind<CityRoot>().ToValue(cityRoot);
      _injectionBinder.injector.Inject(cityRoot);
      // Called by hand once Inject has filled the root's dependencies.
      cityRoot.OnPostConstruct();
    }

    private void BindEngines() {
      _injectionBinder.Bind<ICityEngine>().ToValue(cityEngine);
      _injectionBinder.Bind<IBlockInputEngine>().ToValue(blockInputEngine);
    }
  }
}
