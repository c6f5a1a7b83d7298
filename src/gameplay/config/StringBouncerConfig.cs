using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// A string bouncer pin. referenceId names the pin it is strung to, or -1 for none.
    /// </summary>
    [Serializable]
    public class StringBouncerConfig
    {
        public int id;
        public int referenceId = -1;
        public TransformConfig transform = new TransformConfig();
    }
}
