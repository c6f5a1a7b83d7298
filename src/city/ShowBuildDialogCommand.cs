using System;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Opens a build dialog for a building and acts on its BuildResult.
    /// </summary>
    public class ShowBuildDialogCommand<TDialogRoot> : BaseAsyncCommand where TDialogRoot : BaseBuildDialogRoot
    {
        public Coroutine ExecuteAsync(NodePath nodePath)
        {
            throw new NotImplementedException("J12");
        }
    }
}
