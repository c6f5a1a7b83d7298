/*
 * Holds, for one level build, dictionaries from config element ids to the runtime data created for
 * them, so build commands sharing one instance can look up by id what earlier commands created.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class LevelElementsReferenceMapping
    {
        public Dictionary<int, GridNodeData> createdGridNodes = new Dictionary<int, GridNodeData>();
        public Dictionary<int, BubbleData> createdBubbles = new Dictionary<int, BubbleData>();
        public Dictionary<int, ObjectiveCollectibleData > createdCollectibles = new Dictionary<int,  ObjectiveCollectibleData>();
        public Dictionary<int, GameplayStoryElementData> createdStoryElements = new Dictionary<int, GameplayStoryElementData>();
        public Dictionary<int, FireObjectiveFlammableData> createdObjectiveFlammable = new Dictionary<int, FireObjectiveFlammableData>();
    }
}
