/*
 * Builds the four packages of four colors shown in the extra-shots dialog. Execute first rates
 * each completely on-screen color by summing weights over bubbles of that color. Packages 1 to 3
 * use three, two and one weighted picks, fill the rest with random picks and take the default
 * cost. The fourth package is all random picks at the random cost. Picks are drawn independently,
 * so colors may repeat within a package.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class PrepareExtraShotsPanelConfigCommand : BaseCommand
    {
        /// <summary>
        /// Weight added per bubble: 0.5 for a hinged on-screen bubble and 0.1 for a free one. The
        /// grid pass adds 0.09 or 0.02 for every bubble in gridNodeList without checking the
        /// on-screen list. For example, a color with one free on-screen bubble and ten free grid
        /// bubbles rates 0.1 + 10 × 0.02 = 0.3.
        /// </summary>
        private const float WEIGHT_ONSCREEN_BUBBLE = 0.1f;
        private const float WEIGHT_ONSCREEN_HINGED_BUBBLE = 0.5f;
        private const float WEIGHT_OFFSCREEN_BUBBLE = 0.02f;
        private const float WEIGHT_OFFSCREEN_HINGED_BUBBLE = 0.09f;

        /// <summary>
        /// Entries exist only for colors in completelyOnScreenColors; bubbles of any other color
        /// add nothing, because IncreaseRating finds no entry for them.
        /// </summary>
        private List<WeightedBubbleColor> _colorRatings;

        [Inject]
        public ConfigService _configService { private get; set; }
        [Inject]
        public GameplayStateModel _gameplayStateModel { private get; set; }
        [Inject]
        public LevelModel _levelModel { private get; set; }
        [Inject]
        public BubbleColorModel _bubbleColorModel { private get; set; }

        public GameplayExtraShotsDialogRoot.ExtraShotsPanelConfig Execute()
        {
            // PrepareRatings must run before the package builders, because every weighted or
            // random pick reads _colorRatings.
            PrepareRatings();
            return new GameplayExtraShotsDialogRoot.ExtraShotsPanelConfig
            {
                packages = new[]
                {
                    CreateFirstPackage(),
                    CreateSecondPackage(),
                    CreateThirdPackage(),
                    CreateRandomPackage()
                }
            };
        }

        private GameplayExtraShotsDialogRoot.PackageConfig CreateFirstPackage()
        {
            return new GameplayExtraShotsDialogRoot.PackageConfig
            {
                packageName = "1",
                colors = new[]
                {
                    GetWeightedRandomColor(),
                    GetWeightedRandomColor(),
                    GetWeightedRandomColor(),
                    GetRandomColor()
                },
                price = _configService.GetConfig<ExtraShotsConfig>().defaultCost
            };
        }

        private GameplayExtraShotsDialogRoot.PackageConfig CreateSecondPackage()
        {
            return new GameplayExtraShotsDialogRoot.PackageConfig
            {
                packageName = "2",
                colors = new[]
                {
                    GetWeightedRandomColor(),
                    GetWeightedRandomColor(),
                    GetRandomColor(),
                    GetRandomColor()
                },
                price = _configService.GetConfig<ExtraShotsConfig>().defaultCost
            };
        }

        private GameplayExtraShotsDialogRoot.PackageConfig CreateThirdPackage()
        {
            return new GameplayExtraShotsDialogRoot.PackageConfig
            {
                packageName = "3",
                colors = new[]
                {
                    GetWeightedRandomColor(),
                    GetRandomColor(),
                    GetRandomColor(),
                    GetRandomColor()
                },
                price = _configService.GetConfig<ExtraShotsConfig>().defaultCost
            };
        }

        private GameplayExtraShotsDialogRoot.PackageConfig CreateRandomPackage()
        {
            return new GameplayExtraShotsDialogRoot.PackageConfig
            {
                packageName = "random",
                colors = new[]
                {
                    GetRandomColor(),
                    GetRandomColor(),
                    GetRandomColor(),
                    GetRandomColor()
                },
                price = _configService.GetConfig<ExtraShotsConfig>().randomCost
            };
        }

        private void PrepareRatings()
        {
            // A new list on each call, so ratings from an earlier Execute do not carry over.
            _colorRatings = new List<WeightedBubbleColor>();
            foreach (BubbleColor color in _gameplayStateModel.completelyOnScreenColors)
            {
                _colorRatings.Add(new WeightedBubbleColor(color));
            }
            foreach (BubbleData bubble in _gameplayStateModel.completelyOnScreenBubbles)
            {
                if (bubble.hinge == null)
                {
                    IncreaseRating(bubble.color, WEIGHT_ONSCREEN_BUBBLE);
                }
                else
                {
                    IncreaseRating(bubble.color, WEIGHT_ONSCREEN_HINGED_BUBBLE);
                }
            }
            foreach (GridNodeData nodeData in _levelModel.gridNodeList)
            {
                // Empty grid nodes are skipped.
                if(nodeData.BubbleData == null) continue;
                
                if (nodeData.BubbleData.hinge == null)
                {
                    IncreaseRating(nodeData.BubbleData.color, WEIGHT_OFFSCREEN_BUBBLE);
                }
                else
                {
                    IncreaseRating(nodeData.BubbleData.color, WEIGHT_OFFSCREEN_HINGED_BUBBLE);
                }
            }
        }

        private void IncreaseRating(BubbleColor color, float value)
        {
            // A linear scan that adds the weight to the matching entry; a color with no entry is
            // ignored.
            for (int i = 0; i < _colorRatings.Count; i++)
            {
                if (_colorRatings[i].Color == color)
                {
                    _colorRatings[i].Weight += value;
                }
            }
        }

        private BubbleColor GetWeightedRandomColor()
        {
            if (_colorRatings.Count > 0)
            {
                int index = 0;
                // The ratings are copied into parallel arrays with every entry marked allowed, and
                // the chosen index is mapped back to its color.
                var colors = new BubbleColor[_colorRatings.Count];
                var ratings = new float[_colorRatings.Count];
                var accessable = new bool[_colorRatings.Count];
                foreach (WeightedBubbleColor wc in _colorRatings)
                {
                    colors[index] = wc.Color;
                    ratings[index] = wc.Weight;
                    accessable[index] = true;
                    index++;
                }
                int selectedIndex = RandomIndexGenerator.GetIndex(ratings, accessable);

                return colors[selectedIndex];
            }
            // With no rated colors this falls back to a plain random pick.
            return GetRandomColor();
        }
        
        /// <summary>
        /// Prefers a uniform pick among the completely on-screen colors, then among the rated
        /// colors, and finally the mapped color of a random ColorGroup.
        /// </summary>
        private BubbleColor GetRandomColor()
        {
            HashSet<BubbleColor> completelyOnScreenColors = _gameplayStateModel.completelyOnScreenColors;
            if (completelyOnScreenColors.Count > 0)
            {
                return completelyOnScreenColors.RandomElement();
            }

            if (_colorRatings.Count > 0)
            {
                return _colorRatings[Random.Range(0, _colorRatings.Count)].Color;
            }

            return _bubbleColorModel.groupToColorMap[EnumUtils.GetRandomElement<ColorGroup>()];
        }

        /// <summary>
        /// A class rather than a struct, so IncreaseRating can change Weight through the list
        /// indexer.
        /// </summary>
        private class WeightedBubbleColor
        {
            public WeightedBubbleColor(BubbleColor color)
            {
                Color = color;
                Weight = 0;
            }
            
            public BubbleColor Color { get; private set; }
            public float Weight { get; set; }
        }
    }
}
