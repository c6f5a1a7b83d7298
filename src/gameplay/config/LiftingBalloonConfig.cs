using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// A balloon tied to the grid node whose reference id is referenceId.
    /// </summary>
    [Serializable]
    public class LiftingBalloonConfig
    {
        public int referenceId;
        public float force;
        public TransformConfig transform = new TransformConfig();
    }
}
