namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// An intro animation, a loop and an outro of a Spine character; any of them may be null.
    /// </summary>
    public class SpineCharacterAnimationSet
    {
        public readonly string inAnimation;
        public readonly string loopAnimation;
        public readonly string outAnimation;

        public SpineCharacterAnimationSet(string inAnimation, string loopAnimation, string outAnimation = null)
        {
            this.inAnimation = inAnimation;
            this.loopAnimation = loopAnimation;
            this.outAnimation = outAnimation;
        }
    }
}
