using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Dialog with the results of a won level: its score, the resources gathered and the coins of
    /// a first win. Continue dismisses it.
    /// </summary>
    public class GameplayResultsRoot : AnimatedModalSceneRoot
    {
        public Text scoreLabel;
        public Text resourcesLabel;
        public Text coinsLabel;
        public Button continueButton;

        public override void OnPostConstruct()
        {
            continueButton.AddClickListener(Dismiss);
        }

        public void Configure(GameplayResultsParameters results)
        {
            scoreLabel.text = L.FormatNumber(results.score);
            resourcesLabel.text = string.Join(" ", System.Linq.Enumerable.Select(results.gatheredResources, r => r.type + " " + r.amount));
            coinsLabel.text = results.oneTimeRewards == null ? string.Empty : L.FormatNumber(results.oneTimeRewards.coins);
        }
    }
}
