/*
 * Shows the aim-here tutorial as a modal dialog. The command's routine ends when the dialog
 * command's routine it yields on ends.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class TutorialAimHereCommand : AsyncCommand
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }

        protected override IEnumerator Run()
        {
            yield return _commandFactory.Get<ShowModalDialogCommand<GameplayTutorialAimHereRoot>>().ExecuteAsync();
        }
    }
}
