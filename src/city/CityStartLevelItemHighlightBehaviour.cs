/*
 * Once started, loops until the object is deactivated or destroyed: it waits a second, flashes the
 * particles, scales to 2 and back over 0.4 s in total, then waits another second. Scaling ignores
 * Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace alsanor.spiritbubbles.city
{
  public class CityStartLevelItemHighlightBehaviour : MonoBehaviour
  {
    public ParticleSystem flashParticleSystem;

    public void PlayHighlightAnimation()
    {
      StartCoroutine(HighlightRoutine());
    }

    private IEnumerator HighlightRoutine()
    {
      while (true)
      {
        yield return new WaitForSeconds(1f);
        flashParticleSystem.Play(true);
        yield return transform.DOScale(2, 0.2f).SetEase(Ease.InOutSine).SetUpdate(true).WaitForCompletion();
        yield return transform.DOScale(1, 0.2f).SetEase(Ease.InOutSine).SetUpdate(true).WaitForCompletion();
        yield return new WaitForSeconds(1f);
      }
    }
  }
}
