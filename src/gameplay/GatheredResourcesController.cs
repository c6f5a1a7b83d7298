/*
 * Counts bubbles collected by cauldrons toward gathered resources. For its lifetime it listens to
 * the cauldron engine's signal and adds one to the collected bubble's color group, in the same
 * model that explosions update.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.gameplay
{
	public class GatheredResourcesController : BaseCommandController
	{
		[Inject]
		public ICauldronsEngine _cauldronsEngine { private get; set; }

		[Inject]
		public BubbleColorModel _bubbleColorModel { private get; set; }

		[Inject]
		public GatheredResourcesModel _gatheredResourcesModel { private get; set; }

		protected override void OnPostConstruct()
		{
			_cauldronsEngine.BubbleCollectedSignal.AddListener(HandleBubbleCollected);		
		}

		protected override void OnDeconstruct()
		{
			// Mirrors the subscription in OnPostConstruct so that the handler does not outlive the
			// controller.
			_cauldronsEngine.BubbleCollectedSignal.RemoveListener(HandleBubbleCollected);
		}

		private void HandleBubbleCollected(BubbleData bubbleData)
		{
			ColorGroup colorGroup = _bubbleColorModel.ColorGroupFromColor(bubbleData.color);
			_gatheredResourcesModel.CollectBubble(colorGroup);
		}
	}
}
