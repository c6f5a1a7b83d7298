/*
 * Inspector-facing bootstrap for the screen list child context. It holds scene services, the root
 * view and the factory and builder description configs, and its awake hook performs no work.
 */
using strange.extensions.injector.api;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.listofscreens
{
	public class ListOfScreensContextBootstrap : ChildContextBootstrap
	{
		public CoroutineRunner coroutineRunner;
		public BlockInputEngine blockInputEngine;
		public ListOfScreensRoot root;
		[Header("Description configs")]
		public FactoryDescriptionConfig factoryDescriptions;

		public BuilderDescriptionsConfig builderDescriptions;

		IInjectionBinder _injectionBinder;

		override protected void OnAwake()
		{
		}
	}
}
