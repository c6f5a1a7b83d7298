/*
 * Shows the out-of-lives dialog. It first refreshes video ads and requests an interstitial, then
 * opens OutOfLivesRoot modally and hands it the tracking location; the returned coroutine waits on
 * the dialog.
 */
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using UnityEngine;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class ShowLivesShopCommand : BaseAsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        /// <summary>
        /// TrySpendingLifeCommand passes a new TierPath when it has no start data.
        /// </summary>
        public Coroutine ExecuteAsync(bool inGameplay, string flowForTracking, [CanBeNull] [Optional] TierPath locationInCity)
        {
            return StartCoroutine(Run(inGameplay, flowForTracking, locationInCity));
        }

        private IEnumerator Run(bool inGameplay, string flowForTracking, TierPath locationInCity)
        {
            _commandFactory.Get<RefreshVideoAdsCommand>().Execute();
            _commandFactory.Get<RequestAlsanorNetInterstitialCommand>().Execute();
            yield return _commandFactory.Get<ShowModalDialogCommand<OutOfLivesRoot>>().ExecuteAsync((root) =>
            {
                root.ConfigureLocationForTracking(inGameplay, flowForTracking, locationInCity);
            });
        }
    }
}
