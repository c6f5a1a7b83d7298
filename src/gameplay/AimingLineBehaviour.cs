/*
 * Show lays dots from a reused pool along each segment of a trajectory, creating dots only when
 * the pool is too small and hiding the leftovers. Hide turns every dot off, and ShowAndHide pairs
 * a Show with a delayed Hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Draws the aiming trajectory in a colour, as dots spaced evenly along its segments.
    /// </summary>
    public class AimingLineBehaviour : MonoBehaviour
    {
        private const float DOT_SPACING = 0.5f;
        private const float SHOT_LINE_DURATION = 0.2f;

        public SpriteRenderer dotPrefab;

        private readonly List<SpriteRenderer> _dots = new List<SpriteRenderer>();

        public void Show(List<Vector3> trajectory, Color color)
        {
            // Cancels a pending delayed hide, so a fresh trajectory is not wiped by an earlier
            // ShowAndHide.
            StopAllCoroutines();
            int used = 0;
            for (int i = 1; i < trajectory.Count; i++)
            {
                Vector3 segment = trajectory[i] - trajectory[i - 1];
                // Spacing restarts at the start of each segment. A segment 1.2 long gets dots at
                // 0, 0.5 and 1.0, and its end point is drawn as the next segment's first dot.
                for (float d = 0f; d < segment.magnitude; d += DOT_SPACING, used++)
                {
                    if (used == _dots.Count)
                    {
                        _dots.Add(Instantiate(dotPrefab, transform));
                    }
                    _dots[used].transform.position = trajectory[i - 1] + segment.normalized * d;
                    _dots[used].color = color;
                    _dots[used].gameObject.SetActive(true);
                }
            }
            for (int i = used; i < _dots.Count; i++)
            {
                _dots[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the trajectory briefly, as after a shot, then hides it.
        /// </summary>
        public void ShowAndHide(List<Vector3> trajectory, Color color)
        {
            Show(trajectory, color);
            StartCoroutine(HideRoutine());
        }

        public void Hide()
        {
            StopAllCoroutines();
            foreach (SpriteRenderer dot in _dots)
            {
                dot.gameObject.SetActive(false);
            }
        }

        private IEnumerator HideRoutine()
        {
            // This wait runs on scaled time, so while the game is paused the line stays up until
            // time runs again.
            yield return new WaitForSeconds(SHOT_LINE_DURATION);
            Hide();
        }
    }
}
