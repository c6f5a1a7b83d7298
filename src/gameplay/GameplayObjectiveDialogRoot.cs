/*
 * Fills its label from the level config and closes when OK is clicked.
 */
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Dialog that shows the level's objective before play starts.
    /// </summary>
    public class GameplayObjectiveDialogRoot : AnimatedModalSceneRoot
    {
        public Text objectiveLabel;
        public Button okButton;

        public override void OnPostConstruct()
        {
            okButton.AddClickListener(Dismiss);
        }

        public void ShowLevelObjective(LevelConfig levelConfig)
        {
            // Joins the verb and the goal with one space; Trim drops that space at the ends when
            // either part is empty.
            objectiveLabel.text = (LocalizationHelpers.GetObjectiveVerb(levelConfig.objectiveType) + " "
                + LocalizationHelpers.GetObjectiveGoal(levelConfig.objectiveType, levelConfig.objectiveGoal)).Trim();
        }
    }
}
