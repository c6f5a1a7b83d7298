/*
 * Passes each snap request from the sticky bubble engine to SnapStickyBubbleCommand, forwarding
 * both nodes unchanged. It subscribes in OnPostConstruct and unsubscribes in OnDeconstruct.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class StickyBubbleController : BaseCommandController
	{
		[Inject]
		public IStickyBubbleEngine _stickyBubbleEngine { private get; set; }

		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		protected override void OnPostConstruct()
		{
			_stickyBubbleEngine.OnSnapStickyBubbleSignal.AddListener(HandleSnapStickyBubble);
		}

		protected override void OnDeconstruct()
		{
			_stickyBubbleEngine.OnSnapStickyBubbleSignal.RemoveListener(HandleSnapStickyBubble);
		}

		private void HandleSnapStickyBubble(GridNodeData stickyNode, GridNodeData otherNode)
		{
			_gameplayNoAllocCommands.SnapStickyBubbleCommand.Execute(stickyNode, otherNode);
		}
	}
}
