using System.Collections.Generic;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The open modal dialogs, newest last, and the shared dim background loaded with the first.
    /// </summary>
    public class ModalDialogModel
    {
        public ModalDialogBackgroundRoot backgroundRoot;
        public List<ModalDialogItem> dialogStack = new List<ModalDialogItem>();

        public ModalDialogItem TopDialog
        {
            get { return dialogStack.Count > 0 ? dialogStack[dialogStack.Count - 1] : null; }
        }
    }
}
