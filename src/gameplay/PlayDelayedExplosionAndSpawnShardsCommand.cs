using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The bubble pops after a delay that grows with its distance from the first node of the
    /// explosion, throwing the shards the current combo's chain reward gives.
    /// </summary>
    public class PlayDelayedExplosionAndSpawnShardsCommand : BaseNoAllocCommand
    {
        private const float DELAY_PER_UNIT = 0.04f;

        [Inject] public ConfigService _configService { private get; set; }
        [Inject] public ScoreModel _scoreModel { private get; set; }
        [Inject] public IBubblesEngine _bubblesEngine { private get; set; }
        [Inject] public IGridNodeEngine _gridNodeEngine { private get; set; }

        public void Execute(BubbleData bubble, ExplodeGridNodesEffectData effectData)
        {
            Vector2 position = _bubblesEngine.GetBubblePosition(bubble);
            Vector2 origin = _gridNodeEngine.GetGridNodePosition(effectData.gridNodes[0]);
            ScoringConfig config = _configService.GetConfig<ScoringConfig>();
            ChainRewards rewards = config.chainRewards[Mathf.Min(_scoreModel.combo, config.chainRewards.Count - 1)];
            _bubblesEngine.PlayExplosion(position, bubble.color, Vector2.Distance(origin, position) * DELAY_PER_UNIT,
                Random.Range(rewards.shardsMin, rewards.shardsMax + 1));
        }
    }
}
