/*
 * Explodes a set of grid nodes. Each plain bubble is counted toward its color group's gathered
 * resources and given a delayed explosion, and each iron bubble gets its own explosion. The
 * updated resource totals are then sent to the UI. Score, power-ups, sound, removal, dropping of
 * newly unanchored nodes and combo scoring run inside one Begin/End state change, and the camera
 * shake by node count comes last.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class ExplodeGridNodesCommand : BaseNoAllocCommand
	{
		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		[Inject]
		public ICameraShakeEngine _cameraShakeEngine { private get; set; }

		[Inject]
		public BubbleColorModel _bubbleColorModel { private get; set; }

		[Inject]
		public GatheredResourcesModel _gatheredResourcesModel { private get; set; }

		public void Execute(ExplodeGridNodesEffectData effectData)
		{
			for(int i = 0; i < effectData.gridNodes.Count; i++)
			{
				GridNodeData gridNodeData = effectData.gridNodes[i];

				if(gridNodeData.BubbleData != null)
				{
					BubbleData bubbleData = gridNodeData.BubbleData;
					ColorGroup colorGroup = _bubbleColorModel.ColorGroupFromColor(bubbleData.color);
					_gatheredResourcesModel.CollectBubble(colorGroup);

					_gameplayNoAllocCommands.PlayDelayedExplosionAndSpawnShardsCommand.Execute(bubbleData, effectData);
				}
				else
				if(gridNodeData.IronBubbleData != null)
				{
					_gameplayNoAllocCommands.PlayIronBubbleExplosionCommand.Execute(gridNodeData.IronBubbleData);
				}
			}

			// Runs after the loop, so the recomputed totals include this explosion's bubbles.
			_gameplayNoAllocCommands.UpdateGatheredResourcesCommand.Execute();

			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			_gameplayNoAllocCommands.UpdateScoreCommand.Execute(effectData.gridNodes, ScoreEarningReason.Explosion, effectData.explosionReason);
			_gameplayNoAllocCommands.ActivatePowerUpsCommand.Execute(effectData.gridNodes, Vector2.zero);	// On explosion we don't care about where because it's also explosions.
																											// On drop balancing would need to know where power up nodes were attached to the grid,
																											// but it doesn't do that.

			if(effectData.gridNodes.Count > 0)
			{
				_gameplayNoAllocCommands.PlayGridNodesExplosionSound.Execute(effectData);
				_gameplayNoAllocCommands.RemoveGridNodesCommand.Execute(effectData.gridNodes);
			}
			// Runs after the removal step, so nodes that hung only from the exploded ones are
			// found and dropped.
			_gameplayNoAllocCommands.DropUnhingedGridNodesCommand.Execute();
			_gameplayNoAllocCommands.IncrementScoreComboCommand.Execute(effectData.gridNodes, effectData.explosionReason);
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();

			_cameraShakeEngine.ShakeWithGridNodesExploded(effectData.gridNodes.Count);
		}
	}
}
