namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The engines of the auxiliary scenes (resource bar, flying icons), set once those scenes
    /// are loaded.
    /// </summary>
    public class AuxEnginesHolder
    {
        public IResourceBarEngine resourceBarEngine;
        public IFlyingIconOverlayEngine flyingIconOverlayEngine;
    }
}
