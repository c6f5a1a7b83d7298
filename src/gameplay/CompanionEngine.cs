using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Plays the companion's reactions to the level's course.
    /// </summary>
    public class CompanionEngine : BaseEngine, ICompanionEngine
    {
        private static readonly SpineCharacterAnimationSet ANIMSET_IDLE = new SpineCharacterAnimationSet(null, "idle");
        private static readonly SpineCharacterAnimationSet ANIMSET_WIN = new SpineCharacterAnimationSet("win_in", "win_loop");
        private static readonly SpineCharacterAnimationSet ANIMSET_LOSE = new SpineCharacterAnimationSet("lose", null);
        private static readonly SpineCharacterAnimationSet ANIMSET_SPAWN = new SpineCharacterAnimationSet("spawn", "idle");

        public SpineCharacterWrapper characterWrapper;

        public void PlayCharacterAnimation(CompanionCharacterAnimation animation)
        {
            switch (animation)
            {
                case CompanionCharacterAnimation.Idle:
                    characterWrapper.SwitchToAnimationSet(ANIMSET_IDLE);
                    break;
                case CompanionCharacterAnimation.Cheer:
                    characterWrapper.InterruptWithOneShotAnimation("cheer");
                    break;
                case CompanionCharacterAnimation.Winning:
                    characterWrapper.SwitchToAnimationSet(ANIMSET_WIN);
                    break;
                case CompanionCharacterAnimation.Losing:
                    characterWrapper.SwitchToAnimationSet(ANIMSET_LOSE);
                    break;
                case CompanionCharacterAnimation.Spawn:
                    characterWrapper.SwitchToAnimationSet(ANIMSET_SPAWN);
                    break;
            }
        }
    }
}
