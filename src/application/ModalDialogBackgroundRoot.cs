using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The dim background shared by the modal dialogs. It starts hidden; the open dialogs decide
    /// whether it shows.
    /// </summary>
    public class ModalDialogBackgroundRoot : SceneRoot
    {
        public GameObject background;

        public void Initialize()
        {
            SetVisible(false);
        }

        public void SetVisible(bool isVisible)
        {
            background.SetActive(isVisible);
        }
    }
}
