using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Root of the overlay that tells the player the level overview can be skipped.
    /// </summary>
    public class GameplayScrollSkipDialogRoot : SceneRoot
    {
        public GameObject skipHint;

        private void Awake()
        {
            Hide();
        }

        public void Show()
        {
            skipHint.SetActive(true);
        }

        public void Hide()
        {
            skipHint.SetActive(false);
        }
    }
}
