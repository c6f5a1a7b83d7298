using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Root of the out-of-shots banner scene.
    /// </summary>
    public class GameplayOutOfShotsRoot : SceneRoot
    {
        public Transform banner;

        /// <summary>
        /// The banner drops in on unscaled time, so it shows while the game is paused.
        /// </summary>
        public void Show()
        {
            banner.gameObject.SetActive(true);
            banner.DOKill();
            banner.localScale = Vector3.one;
            banner.DOScale(0f, 0.3f).From().SetEase(Ease.OutBack).SetUpdate(true);
        }

        public Coroutine Hide()
        {
            banner.DOKill();
            return StartCoroutine(HideRoutine());
        }

        private IEnumerator HideRoutine()
        {
            yield return banner.DOScale(0f, 0.2f).SetEase(Ease.InSine).SetUpdate(true).WaitForCompletion();
            banner.gameObject.SetActive(false);
        }
    }
}
