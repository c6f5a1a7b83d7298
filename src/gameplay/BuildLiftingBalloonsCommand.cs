/*
 * Attaches each configured lifting balloon to the grid node that its referenceId names in the
 * reference map, so those nodes must already be built. The balloon data and the grid node point at
 * each other, and the engine receives the balloon data with its transform and force.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildLiftingBalloonsCommand : BaseCommand
    {
        #region Dependencies

        [Inject] public ILiftingBalloonEngine _liftingBalloonEngine { private get; set; }

        #endregion

        public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMap)
        {
            for (int i = 0; i < levelConfig.liftingBalloons.Count; i++)
            {
                LiftingBalloonConfig liftingBalloonConfig = levelConfig.liftingBalloons[i];
                int referenceId = liftingBalloonConfig.referenceId;
                // referenceId must be a key already in createdGridNodes: a grid bubble's list
                // index, or an iron bubble or collectible config id.
                GridNodeData reference = referenceMap.createdGridNodes[referenceId];
                BuildLiftingBalloonForBubble(reference, liftingBalloonConfig);
            }
        }

        private void BuildLiftingBalloonForBubble(GridNodeData gridNodeData, LiftingBalloonConfig liftingBalloonConfig)
        {
            LiftingBalloonData liftingBalloonData = new LiftingBalloonData { connectedGridNode = gridNodeData };
            // A grid node can carry several balloons, since each one is appended to its list.
            gridNodeData.attachedBalloons.Add(liftingBalloonData);
            _liftingBalloonEngine.CreateBalloon(new LiftingBalloonEngine.CreateBalloonVO
            {
                balloonData = liftingBalloonData,
                transform = liftingBalloonConfig.transform,
                force = liftingBalloonConfig.force
            });
        }
    }
}
