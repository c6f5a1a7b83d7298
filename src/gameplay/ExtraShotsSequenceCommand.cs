using alsanor.spiritbubbles.application;
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Offers the extra-shots packages when the shots run out.
    /// </summary>
    public class ExtraShotsSequenceCommand : AsyncCommand
    {
        public bool ShouldRestartDueToObjectiveComplete { get; private set; }
        public bool HasPurchased { get; private set; }

        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public ObjectivesModel _objectivesModel { private get; set; }

        /// <summary>
        /// The packages are made from the grid as it is when the offer opens. An objective that
        /// completed meanwhile outranks a purchase.
        /// </summary>
        protected override IEnumerator Run()
        {
            GameplayExtraShotsDialogRoot.ExtraShotsPanelConfig panelConfig = _commandFactory.Get<PrepareExtraShotsPanelConfigCommand>().Execute();
            var dialogCommand = _commandFactory.Get<ShowModalDialogCommand<GameplayExtraShotsDialogRoot, GameplayExtraShotsDialogRoot.Result>>();
            yield return dialogCommand.ExecuteAsync(root => root.ConfigureExtraShotsPanel(panelConfig));

            ShouldRestartDueToObjectiveComplete = _objectivesModel.IsComplete;
            HasPurchased = dialogCommand.UserAction == GameplayExtraShotsDialogRoot.Result.BuyPackage;
        }
    }
}
