/*
 * Scene root exposing the hub's UI camera and a Startup method that runs WorldHubStartupCommand
 * and returns its coroutine.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.worldhub
{
	public class WorldHubRoot : SceneRoot
	{
		public Camera uiCamera;

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		public Coroutine Startup()
		{
			return _commandFactory.Get<WorldHubStartupCommand>().ExecuteAsync();
		}
	}
}
