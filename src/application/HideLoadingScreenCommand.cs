/*
 * Fades out the loading screen that outlives the scene load on unscaled time, then destroys it.
 * The command finishes only after the fade is over.
 */
using System.Collections;
using DG.Tweening;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Hides the loading screen once the new scene is ready.
    /// </summary>
    public class HideLoadingScreenCommand : AsyncCommand
    {
        protected override IEnumerator Run()
        {
            LoadingScreenRoot loadingScreen = SceneRoot.GetInstance<LoadingScreenRoot>();
            // When there is no loading screen, the command finishes at once.
            if (loadingScreen != null)
            {
                // Destroying only after WaitForCompletion keeps the screen from vanishing in the
                // middle of the fade.
                yield return loadingScreen.canvasGroup.DOFade(0f, LoadingScreenRoot.FADE_DURATION).SetUpdate(true).WaitForCompletion();
                Destroy(loadingScreen.gameObject);
            }
        }
    }
}
