/*
 * Both buttons and the back button end the dialog through Dismiss with a UserAction; Configure
 * fills the objective label beforehand.
 */
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Dialog shown when a level is lost; the player quits to the city or restarts. Back quits.
    /// </summary>
    public class GameplayLostDialogRoot : AnimatedModalSceneRoot<GameplayLostDialogRoot.UserAction>
    {
        public enum UserAction
        {
            Quit,
            Restart
        }

        public Text objectiveLabel;
        public Button quitButton;
        public Button restartButton;

        public override void OnPostConstruct()
        {
            quitButton.AddClickListener(() => Dismiss(UserAction.Quit));
            restartButton.AddClickListener(() => Dismiss(UserAction.Restart));
        }

        public void Configure(GameplayResultsParameters results)
        {
            // Writes progress over goal: progress 3 and goal 10 show "3/10".
            objectiveLabel.text = results.objectiveResults.progress + "/" + results.objectiveResults.goal;
        }

        protected override bool HandleBackButton()
        {
            Dismiss(UserAction.Quit);
            return true;
        }
    }
}
