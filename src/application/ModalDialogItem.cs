using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// One open dialog of the modal stack.
    /// </summary>
    public class ModalDialogItem
    {
        public IModalSceneRoot root;
        public int zIndex;
        public string name;
    }
}
