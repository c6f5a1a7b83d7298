/*
 * Builds a hinge for a bubble. It creates HingeData, links hinge and bubble in both directions,
 * registers the hinge in the level model and then asks the hinges engine to create it.
 */
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay {
    public class BuildHingeForBubbleCommand : BaseNoAllocCommand
    {

        [Inject]
        public LevelModel _levelModel { private get; set; }

        [Inject]
        public IHingesEngine _hingesEngine { private get; set; }

        public void Execute(HingeType hingeType, BubbleData bubbleData) {
            // HingeType.None means the bubble gets no hinge, so nothing is created or registered.
            if (hingeType != HingeType.None) {
                HingeData newHingeData = new HingeData() {
                    hingeType = hingeType,
                    connectedBubble = bubbleData
                };
                bubbleData.hinge = newHingeData;
                _levelModel.hingeDataList.Add(newHingeData);
                _hingesEngine.Create(newHingeData);
            }
        }
    }
}
