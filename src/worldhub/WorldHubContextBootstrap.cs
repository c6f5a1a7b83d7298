/*
 * Builds the world hub context when the scene wakes. It binds the coroutine runner and both
 * engines as ready-made values, then starts the context. After that it binds the scene root,
 * injects it by hand and calls its OnPostConstruct.
 */
using strange.extensions.injector.api;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.worldhub
{
	public class WorldHubContextBootstrap : ChildContextBootstrap
	{
		public CoroutineRunner coroutineRunner;
		public WorldHubRoot worldHubRoot;

		public BlockInputEngine blockInputEngine;

		[Header("Engines")]
		public WorldHubEngine worldHubEngine;

		private IInjectionBinder _injectionBinder;

		protected override void OnAwake()
		{
			var worldHubContext = new WorldHubContext(this);
			context = worldHubContext;
			_injectionBinder = worldHubContext.injectionBinder;
			_injectionBinder.Bind<CoroutineRunner>().ToValue(coroutineRunner);

			BindEngines();

			// The runner and engines are bound before Start, while the root is bound and injected
			// only after it.
			context.Start();

			_injectionBinder.Bind<WorldHubRoot>().ToValue(worldHubRoot);
			_injectionBinder.injector.Inject(worldHubRoot);
			worldHubRoot.OnPostConstruct();
		}

		private void BindEngines()
		{
			_injectionBinder.Bind<IWorldHubEngine>().ToValue(worldHubEngine);
			_injectionBinder.Bind<IBlockInputEngine>().ToValue(blockInputEngine);
		}
	}
}
