/*
 * Maps each companion animation request to an animation set or a one-shot animation on the current
 * character wrapper. Setup runs first. With no character it hides the whole companion. Otherwise
 * it swaps the given character in for the wrapper assigned in the scene and starts the spawn set.
 */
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

        /// <summary>
        /// Without a character the companion stays hidden; a loaded one takes the wrapper's place and spawns.
        /// </summary>
        public void Setup(SpineCharacterWrapper character)
        {
            // With a null character the companion object is deactivated. characterWrapper keeps
            // the scene's wrapper, so later animation calls still go to that inactive wrapper.
            gameObject.SetActive(character != null);
            if (character == null)
            {
                return;
            }
            // The scene's wrapper is only hidden, not destroyed. The new character is parented
            // with worldPositionStays false, so its local position, rotation and scale now apply
            // relative to the companion.
            characterWrapper.gameObject.SetActive(false);
            character.transform.SetParent(transform, false);
            characterWrapper = character;
            PlayCharacterAnimation(CompanionCharacterAnimation.Spawn);
        }

        public void PlayCharacterAnimation(CompanionCharacterAnimation animation)
        {
            // Enum values not listed here fall through the switch and play nothing.
            switch (animation)
            {
                case CompanionCharacterAnimation.Idle:
                    characterWrapper.SwitchToAnimationSet(ANIMSET_IDLE);
                    break;
                case CompanionCharacterAnimation.Cheer:
                    // Cheer plays once over the current set instead of replacing it.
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
