using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Gives each colour group of the level a bubble colour for this play, in BubbleColorModel.
    /// </summary>
    public class AssignColorsToGroupsCommand : BaseCommand
    {
        [Inject]
        public BubbleColorModel _bubbleColorModel { private get; set; }

        /// <summary>
        /// Every group gets a different colour, drawn at random.
        /// </summary>
        public void Execute(ResourceRewards resourceRewards)
        {
            List<BubbleColor> colors = EnumUtils.GetValues<BubbleColor>();
            _bubbleColorModel.groupToColorMap.Clear();
            foreach (ColorGroup group in EnumUtils.GetValues<ColorGroup>())
            {
                BubbleColor color = colors[UnityEngine.Random.Range(0, colors.Count)];
                colors.Remove(color);
                _bubbleColorModel.groupToColorMap[group] = color;
            }
        }
    }
}
