/*
 * Sends an end-of-round event to the tracking service. It carries the tier path, level name,
 * score, an outcome, and the extra parameters the results add to a fresh dictionary.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using Alsanor.Tracking;

namespace alsanor.spiritbubbles.gameplay
{
    public class TrackEndRoundCommand : BaseNoAllocCommand
    {
        [Inject]
        public ITrackingService _trackingService { private get; set; }

        public void Execute(GameplayResultsParameters results, bool isAborted)
        {
            // Aborted takes priority over the objective flag. An aborted round counts as Aborted
            // even with its objective complete; otherwise a complete objective counts as Won and
            // anything else as Lost.
            RoundTracker.RoundOutcome outcome = isAborted ? RoundTracker.RoundOutcome.Aborted
                : results.isObjectiveComplete ? RoundTracker.RoundOutcome.Won : RoundTracker.RoundOutcome.Lost;
            Dictionary<string, object> data = new Dictionary<string, object>();
            results.AddToTrackingParameters(data);
            _trackingService.TrackEndOfRound(results.startParameters.tierPath, results.startParameters.levelName, results.score, outcome, data);
        }
    }
}
