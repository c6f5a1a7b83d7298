using System;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Keeps a body flying at the speed it had when launched, until stopped.
    /// </summary>
    public class MaintainSpeedBehaviour : MonoBehaviour
    {
        public void Invalidate()
        {
            throw new NotImplementedException("J26");
        }

        public void Stop()
        {
            throw new NotImplementedException("J26");
        }
    }
}
