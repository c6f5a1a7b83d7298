using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public static class CoroutineUtils
    {
        /// <summary>
        /// Waits the given seconds of real time, unaffected by Time.timeScale.
        /// </summary>
        public static IEnumerator WaitForSecondsRealtime(float seconds)
        {
            yield return new WaitForSecondsRealtime(seconds);
        }
    }
}
