/*
 * Links pairs of already-built grid nodes with ropes. Each rope config names two reference ids in
 * the grid node map, and the two nodes record each other as rope neighbors. A single rope data
 * object listing both nodes is attached to each of them. The rope engine then creates the rope,
 * and the level model keeps it.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildRopesCommand : BaseCommand
    {
        #region Dependencies
		        
		[Inject] public IRopesEngine _ropesEngine { private get; set; }
        [Inject] public LevelModel _levelModel { private get; set; }

        #endregion

        public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMap)
        {
            for (int i = 0; i < levelConfig.ropes.Count; i++)
            {
                RopeConfig ropeConfig = levelConfig.ropes[i];

                // Only the first two entries of bubbleRefs are read, and both must be keys already
                // in createdGridNodes.
                GridNodeData firstBubble = referenceMap.createdGridNodes[ropeConfig.bubbleRefs[0]];
                GridNodeData secondBubble = referenceMap.createdGridNodes[ropeConfig.bubbleRefs[1]];

                firstBubble.ropeConnectedNodes.Add(secondBubble);
                secondBubble.ropeConnectedNodes.Add(firstBubble);

                RopeData ropeData = new RopeData();

                ropeData.connectedGridNodes = new List<GridNodeData>();
                ropeData.connectedGridNodes.Add(firstBubble);
                ropeData.connectedGridNodes.Add(secondBubble);

                // Both nodes hold the same RopeData, so either end can reach the rope.
                firstBubble.attachedRopes.Add(ropeData);
                secondBubble.attachedRopes.Add(ropeData);

                _ropesEngine.CreateRope(ropeConfig, ropeData);
                _levelModel.ropeList.Add(ropeData);
            }
        }
    }
}
