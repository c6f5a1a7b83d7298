/*
 * Controls one tutorial character slot. A loaded spine character can be parented under the slot
 * and switched between idle and talk animations. While no wrapper is assigned, both play methods
 * do nothing.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
#pragma warning disable 618

namespace alsanor.spiritbubbles.application
{
    public class TutorialCharacter : MonoBehaviour
    {
        private const string IDLE_ANIMATION = "idle";
        private const string TALK_ANIMATION = "talk";

        public SpineCharacterWrapper characterWrapper;

        private SpineCharacterAnimationSet _animationSetIdle;
        private SpineCharacterAnimationSet _animationSetTalk;

        public void ConfigureWithCharacter(SpineCharacterWrapper spineCharacterWrapper)
        {
            characterWrapper = spineCharacterWrapper;
            // Passing false keeps the wrapper's local position, rotation and scale, so it is
            // placed relative to this slot.
            spineCharacterWrapper.transform.SetParent(transform, false);
            spineCharacterWrapper.gameObject.SetActive(true);
            
            if (spineCharacterWrapper)
            {
                // Both sets pass null as the first argument together with the idle or talk
                // animation name. Switching to them does not loop explicitly; false is passed.
                _animationSetIdle = new SpineCharacterAnimationSet(null, IDLE_ANIMATION);
                _animationSetTalk = new SpineCharacterAnimationSet(null, TALK_ANIMATION);
            }
        }

        public void PlayIdleAnimation()
        {
            if (characterWrapper)
            {
                characterWrapper.SwitchToAnimationSet(_animationSetIdle, false);
            }
        }

        public void PlayTalkAnimation()
        {
            if (characterWrapper)
            {
                characterWrapper.SwitchToAnimationSet(_animationSetTalk, false);
            }
        }
    }
}
