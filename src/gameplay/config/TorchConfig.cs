/*
 * Serializable torch record: id, placement and an isLit flag, false by default.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class TorchConfig
    {
        public int id;
        public bool isLit;
        public TransformConfig transform = new TransformConfig();
    }
}
