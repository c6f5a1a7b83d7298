/*
 * Serializable torch room delimiter record holding only its placement.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class TorchRoomDelimiterConfig
    {
        public TransformConfig transform = new TransformConfig();
    }
}
