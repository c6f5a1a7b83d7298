using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Puts a bomb on a grid bubble next to a power-up already spawned.
    /// </summary>
    public class SpawnBombNearPowerUpCommand : SpawnBombCommand
    {
        /// <summary>
        /// The free on-screen neighbours of bubbles that carry a power-up; where there are none,
        /// wherever SpawnBombCommand would put it.
        /// </summary>
        protected override List<BubbleData> FindCandidates()
        {
            List<BubbleData> candidates = new List<BubbleData>();
            foreach (BubbleData bubble in _gameplayStateModel.onScreenBubbles)
            {
                if (bubble.powerUp == null)
                {
                    continue;
                }
                foreach (GridNodeData neighbour in bubble.GridNodeData.adjacentNodes)
                {
                    BubbleData candidate = neighbour.BubbleData;
                    if (candidate != null && candidate.GridNodeData.isOnScreen && CanTakePowerUp(candidate) && !candidates.Contains(candidate))
                    {
                        candidates.Add(candidate);
                    }
                }
            }
            return candidates.Count > 0 ? candidates : base.FindCandidates();
        }
    }
}
