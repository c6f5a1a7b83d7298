/*
 * Opens the lives-refilled modal with the base open animation. A sequence is appended that plays
 * the refill sound when the opening ends and dismisses the modal 1.5 seconds after that.
 */
using DG.Tweening;

namespace alsanor.spiritbubbles.application
{
    public class LivesRefilledRoot : foundation.AnimatedModalSceneRoot
    {
        [Inject] public foundation.CommandFactory _commandFactory { private get; set; }

        protected override Sequence CreateOpenSequence()
        {
            var openSequence = base.CreateOpenSequence();
            var callbackSequence =
                DOTween.Sequence()
                    .InsertCallback(0, () => { _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.LIVES_REFILLED); })
                    .InsertCallback(1.5f, () => { Dismiss(); });
            openSequence.Append(callbackSequence);
            return openSequence;
        }
    }
}
