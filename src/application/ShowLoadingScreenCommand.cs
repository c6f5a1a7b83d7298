/*
 * Loads the loading screen scene additively when no instance exists, then fades its canvas group
 * from transparent to opaque. If a screen is already up, the command finishes at once without
 * fading again.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Shows the loading screen that covers a scene switch.
    /// </summary>
    public class ShowLoadingScreenCommand : AsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        protected override IEnumerator Run()
        {
            if (SceneRoot.GetInstance<LoadingScreenRoot>() == null)
            {
                LoadSceneAdditiveCommand<LoadingScreenRoot> loadCommand = _commandFactory.Get<LoadSceneAdditiveCommand<LoadingScreenRoot>>();
                yield return loadCommand.ExecuteAsync();
                CanvasGroup canvasGroup = loadCommand.LoadedSceneRoot.canvasGroup;
                canvasGroup.alpha = 0f;
                // SetUpdate(true) makes the fade use unscaled time, so it still runs when the time
                // scale is zero.
                yield return canvasGroup.DOFade(1f, LoadingScreenRoot.FADE_DURATION).SetUpdate(true).WaitForCompletion();
            }
        }
    }
}
