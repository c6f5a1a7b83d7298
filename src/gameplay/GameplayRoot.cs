/*
 * Scene root for gameplay. It resets the sorting layer index provider once constructed, and it
 * starts gameplay by running GameplayStartupCommand as a coroutine the caller can yield on.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayRoot : SceneRoot
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		public Coroutine Startup(GameplayStartParameters data)
		{
			return _commandFactory.Get<GameplayStartupCommand>().ExecuteAsync(data);
		}

		public override void OnPostConstruct()
		{
			SortingLayerIndexProvider.Reset();
		}
	}
}
