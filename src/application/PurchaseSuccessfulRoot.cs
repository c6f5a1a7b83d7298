/*
 * Opens the purchase-successful modal with the base animation. It then plays the coin purchase
 * sound and dismisses itself 1.5 seconds later, using an appended callback sequence like the
 * lives-refilled modal.
 */
using DG.Tweening;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class PurchaseSuccessfulRoot : AnimatedModalSceneRoot
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }

        protected override Sequence CreateOpenSequence()
        {
            var openSequence = base.CreateOpenSequence();
            var callbackSequence =
                DOTween.Sequence()
                    .InsertCallback(0, () => { _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.PURCHASE_COINS); })
                    .InsertCallback(1.5f, () => { Dismiss(); });

            openSequence.Append(callbackSequence);
            return openSequence;
        }
    }
}
