/*
 * Handles grid nodes that carry an objective collectible. For each one it launches a curved
 * flying-icon animation from the collectible's on-screen position to the objective target. It then
 * removes the node from the grid, adds one to the collectibles objective, destroys the collectible
 * and plays its collection sound. Nodes in the list without a collectible are skipped untouched.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class CollectObjectiveCollectiblesCommand : UpdateGridNodesCommand
    {
        [Inject]
        public IObjectiveCollectibleEngine _objectiveCollectibleEngine { private get; set; }

        [Inject]
        public IScrollingOverlayEffectsEngine _scrollingOverlayEffectsEngine { private get; set; }

        [Inject]
        public AuxEnginesHolder _auxScenesHolder { private get; set; }
        
        private const float EFFECT_DURATION = 0.6f;

        public void Execute(List<GridNodeData> gridNodeList)
        {
            foreach (var gridNodeData in gridNodeList)
            {
                if (gridNodeData.ObjectiveCollectibleData != null)
                {
                    var collectible = gridNodeData.ObjectiveCollectibleData;

                    // Position and rotation are read from the collectible's behaviour here, before
                    // DestroyCollectible below removes it, so the icon starts where the
                    // collectible stood.
                    IFlyingIconOverlayEngine flyingIconOverlayEngine =
                        _auxScenesHolder.flyingIconOverlayEngine;
                    FlyingIconOverlayRoot.SingleIconAnimationType curveFly =
                        FlyingIconOverlayRoot.SingleIconAnimationType.CurveFly;
                    var iconSprite = _scrollingOverlayEffectsEngine.GetObjectiveCollectibleSprite();
                    var collectibleWorldPosition = _objectiveCollectibleEngine.GetWorldPosition(collectible);
                    var currentScreenPoint =
                        _scrollingOverlayEffectsEngine.WorldToScreenPoint(collectibleWorldPosition);
                    var targetScreenPoint = _scrollingOverlayEffectsEngine.GetObjectiveTargetScreenPosition();
                    var collectibleRotation = _objectiveCollectibleEngine.GetRotation(collectible);
                    var duration = EFFECT_DURATION;
                    // The icon flies in screen space, so the world position is converted first;
                    // the flight lasts EFFECT_DURATION, 0.6 seconds.
                    flyingIconOverlayEngine.AnimateFlyingIcon(curveFly, iconSprite, currentScreenPoint,
                        targetScreenPoint, collectibleRotation, duration);

                    // Each collectible adds exactly 1 to the progress, and UpdateObjectiveCommand
                    // throws if the current objective is not Collectibles.
                    DisconnectAndRemoveNode(gridNodeData);
                    _gameplayNoAllocCommands.UpdateObjectiveCommand.Execute(ObjectiveType.Collectibles, 1);
                    _objectiveCollectibleEngine.DestroyCollectible(gridNodeData.ObjectiveCollectibleData);
                    var sfxData = new PlaySoundCommand.Data()
                        .ConfigureAsSFX(Sounds.Gameplay.CUPCAKE_COLLECTED, 1f, 1f,
                            (int)SoundController.SoundGroup.SFX);
                    _gameplayNoAllocCommands.PlaySoundCommand.Execute(sfxData);
                }
            }
        }
    }
}
