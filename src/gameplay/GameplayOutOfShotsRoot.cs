using System;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Root of the out-of-shots banner scene.
    /// </summary>
    public class GameplayOutOfShotsRoot : SceneRoot
    {
        public void Show()
        {
            throw new NotImplementedException("J27");
        }

        public Coroutine Hide()
        {
            throw new NotImplementedException("J27");
        }
    }
}
