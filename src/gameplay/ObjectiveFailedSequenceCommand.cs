/*
 * Runs the loss flow in order: the out-of-shots banner first, then the extra-shots offer, and
 * reports the outcome to EndState through two flags. If either step sees the objective completed,
 * ShouldRestartDueToChanges is set and the sequence stops early. A purchase sets
 * HasPurchasedExtraShots. If neither happens, both flags stay false and the caller goes on to the
 * results.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveFailedSequenceCommand : AsyncCommand
    {
        public bool ShouldRestartDueToChanges { get; private set; }
        public bool HasPurchasedExtraShots { get; private set; }

        [Inject] public CommandFactory _commandFactory  { protected get; set; }

        protected override IEnumerator Run()
        {
            var bannerSequenceCommand = _commandFactory.Get<OutOfShotsBannerSequenceCommand>();
            yield return bannerSequenceCommand.ExecuteAsync();
            // When the objective completed while the banner was showing, the extra-shots offer is
            // skipped entirely.
            if (bannerSequenceCommand.ShouldRestartDueToChanges)
            {
                ShouldRestartDueToChanges = true;
                yield break;
            }

            var extraShotsSequenceCommand = _commandFactory.Get<ExtraShotsSequenceCommand>();
            yield return extraShotsSequenceCommand.ExecuteAsync();
            if (extraShotsSequenceCommand.ShouldRestartDueToObjectiveComplete)
            {
                ShouldRestartDueToChanges = true;
                yield break;
            }
            if (extraShotsSequenceCommand.HasPurchased)
            {
                HasPurchasedExtraShots = true;
                yield break;
            }
        }
    }
}
