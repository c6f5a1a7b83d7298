using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Scores the bubbles among the nodes: each by its place in this chain of pops (the last chain
    /// reward repeats), as exploded or dropped, and the sum times the multiplier of the current
    /// combo (the last multiplier repeats).
    /// </summary>
    public class UpdateScoreCommand : BaseNoAllocCommand
    {
        [Inject] public ConfigService _configService { private get; set; }
        [Inject] public ScoreModel _scoreModel { private get; set; }

        public void Execute(List<GridNodeData> gridNodes, ScoreEarningReason earningReason, GridNodesExplosionReason explosionReason)
        {
            ScoringConfig config = _configService.GetConfig<ScoringConfig>();
            int points = 0;
            int chain = 0;
            foreach (GridNodeData gridNode in gridNodes)
            {
                if (gridNode.BubbleData == null)
                {
                    continue;
                }
                ChainRewards rewards = config.chainRewards[Mathf.Min(chain, config.chainRewards.Count - 1)];
                points += earningReason == ScoreEarningReason.Drop ? rewards.bubbleDroppedScore : rewards.bubbleExplodedScore;
                chain++;
            }
            float multiplier = config.comboMultipliers[Mathf.Min(_scoreModel.combo, config.comboMultipliers.Count - 1)];
            _scoreModel.score += Mathf.RoundToInt(points * multiplier);
        }
    }
}
