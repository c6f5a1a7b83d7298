/*
 * Modal that shows a given text and closes itself: after the base opening animation it plays the
 * lives-refilled sound, then calls Dismiss 1.5 seconds later.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class VideoAdSuccessfulRoot : AnimatedModalSceneRoot
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		public TextMeshProUGUI textLabel;

		public void Configure(string text)
		{
			textLabel.text = text;
		}

		protected override Sequence CreateOpenSequence()
		{
			Sequence sequence = base.CreateOpenSequence();

			Sequence timedClosingDialogSeq = DOTween.Sequence();
			timedClosingDialogSeq.InsertCallback(0, () => _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.LIVES_REFILLED, true))
				.InsertCallback(1.5f, () => Dismiss());

			// Append places the timed sequence after the base open animation, so the 1.5 second
			// count starts only once opening has finished.
			sequence.Append(timedClosingDialogSeq);
			return sequence;
		}
	}
}
