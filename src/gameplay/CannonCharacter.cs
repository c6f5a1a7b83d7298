/*
 * Drives the Spine character that loads bubbles into the cannon, keeping its animations in step
 * with where the loaded bubble sits. PlayLoadAnimation stores a pending bubble, hides it and plays
 * the loading clip. The clip's grab event moves the bubble into the hand, and its release event
 * hands it to the shot anchor and clears the pending reference. Every other animation request
 * first runs JumpBackToIdleIfLoading, which cuts the load short and releases the pending bubble at
 * once, so an interrupted load still delivers its bubble. Start enters idle, subscribes to
 * animation events and starts a random idle loop.
 */
using DG.Tweening;
using Spine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class CannonCharacter : MonoBehaviour 
    {
        public SpineCharacterWrapper characterWrapper;

        // Anchor for the bubble being shot.
        public Transform bubbleTargetAnchor;
        // Follower for the hand holding the next bubble.
        public Transform characterHandFollower;

        // Bubble wrapper for the bubble being shot.
        private CannonBubbleBehaviour _cannonBubbleBehaviour;

        // Character animation ordering.

        private const string EVENT_GRAB = "bubble_grab";
        private const string EVENT_RELEASE = "bubble_release";

        private static readonly SpineCharacterAnimationSet ANIMSET_IDLE = new SpineCharacterAnimationSet(null, "idle_main_loop");
        private static readonly SpineCharacterAnimationSet ANIMSET_DUCK = new SpineCharacterAnimationSet("protect_in", null, "protect_out");
        private static readonly SpineCharacterAnimationSet ANIMSET_WIN_1 = new SpineCharacterAnimationSet ("celebrate_end_of_game_in_01", "celebrate_end_of_game_loop_01");
        private static readonly SpineCharacterAnimationSet ANIMSET_WIN_2 = new SpineCharacterAnimationSet("celebrate_end_of_game_in_02", "celebrate_end_of_game_loop_02");
        private static readonly SpineCharacterAnimationSet ANIMSET_LOSE = new SpineCharacterAnimationSet("sad_end_of_game", null);

        private const string ANIM_LOAD = "loading";
        
        private const string ANIM_CHEER_1 = "celebrate_in_game_01";
        private const string ANIM_CHEER_2 = "celebrate_in_game_02";
        private const string ANIM_CHEER_3 = "celebrate_in_game_03";

        private const string ANIM_IDLE_1 = "idle_01";
        private const string ANIM_IDLE_2 = "idle_02";


        // Loading animation.
        // This can be interrupted by any other animation, that will reset their state.

        public void PlayLoadAnimation(CannonBubbleBehaviour cannonBubbleBehaviour)
        {
            // A bubble still pending from an earlier load is made visible but left under its
            // current parent, and it stops being tracked once the reference is replaced. Unity's
            // bool test is false for null or destroyed objects.
            if (_cannonBubbleBehaviour)
            {
                // Show previous bubble.
                _cannonBubbleBehaviour.gameObject.SetActive(true);
            }
            
            _cannonBubbleBehaviour = cannonBubbleBehaviour;
            // The bubble stays hidden until the animation's grab event shows it in the hand.
            _cannonBubbleBehaviour.gameObject.SetActive(false);
        
            // Start load animation.
            characterWrapper.InterruptWithOneShotAnimation(ANIM_LOAD);
        }
        
        public void JumpBackToIdleIfLoading()
        {
            // Acts only while a bubble is pending, between PlayLoadAnimation and the release
            // event. At any other time it does nothing, so callers may invoke it freely.
            if (_cannonBubbleBehaviour)
            {
                characterWrapper.SwitchToAnimationSet(ANIMSET_IDLE, true);

                _cannonBubbleBehaviour.gameObject.SetActive(true);
                // Does the handoff that the cut-off release event would have done, moving the
                // bubble to the shot anchor.
                CharacterReleaseNextBubble();
            }
        }

        public void ReleaseAnyGrabbedBubble()
        {
            CharacterReleaseNextBubble();
        }

        // Animation sets.

        public void PlayIdleAnimation()
        {
            PlayAnimationSet(ANIMSET_IDLE);
        }

        public void PlayCheerAnimation()
        {
            var cheerAnimName = ANIM_CHEER_1;
            // The int overload excludes the upper bound, so this yields 1, 2 or 3 with equal
            // chance.
            switch (Random.Range(1, 4))
            {
                case 1:
                    cheerAnimName = ANIM_CHEER_1;
                    break;
                case 2:
                    cheerAnimName = ANIM_CHEER_2;
                    break;
                case 3:
                    cheerAnimName = ANIM_CHEER_3;
                    break;
            }

            PlayOneTimeAnimation(cheerAnimName);
        }

        public void PlayWinAnimation()
        {
            // 70% chance of playing win #1.
            var winAnimationSet = (Random.value <= 0.7f) ? ANIMSET_WIN_1 : ANIMSET_WIN_2;
            PlayAnimationSet(winAnimationSet);
        }

        public void PlayLooseAnimation()
        {
            PlayAnimationSet(ANIMSET_LOSE);
        }

        public bool IsDucking
        {
            get
            {
                return _isDucking;
            }

            set
            {
                // Only a change of value acts: true to false leaves ducking, false to true enters
                // it, and setting the current value again does nothing.
                if (_isDucking && !value)
                {
                    LeaveDuckingState();
                }
                else if (!_isDucking)
                {
                    if (value)
                    {
                        EnterDuckingState();
                    }
                }
            }
        }

        // Animation play methods.

        private void PlayAnimationSet(SpineCharacterAnimationSet animationSet, bool isSkippingExit = false)
        {
            // Routing every set change through here makes sure a pending load is resolved before
            // the new animation replaces the loading clip.
            JumpBackToIdleIfLoading();
            characterWrapper.SwitchToAnimationSet(animationSet, isSkippingExit);
        }

        private void PlayOneTimeAnimation(string animationName)
        {
            JumpBackToIdleIfLoading();
            characterWrapper.InterruptWithOneShotAnimation(animationName);
        }

        // Ducking state.
        private bool _isDucking = false;  
        
        private void EnterDuckingState()
        {
            PlayAnimationSet(ANIMSET_DUCK, true);
            _isDucking = true;
            
            // The variation index comes from the int Random.Range, so it runs from 0 to
            // RACCOON_DUCKING_VARIATIONS minus one.
            AudioEngine.Instance.PlaySFX(Sounds.Voice.RACCOON_DUCKING, false, UnityEngine.Random.Range(0,Sounds.Voice.RACCOON_DUCKING_VARIATIONS), 1f, 0.2f);
        }

        private void LeaveDuckingState()
        {
            PlayAnimationSet(ANIMSET_IDLE);
            _isDucking = false;
        }
        
        private void Start ()
        {
            PlayIdleAnimation();

            // Connects the Spine clips' grab and release events to the bubble handoff methods
            // below.
            characterWrapper.characterAnimationEventSignal.AddListener(HandleCharacterAnimationEvent);

            StartCoroutine(RandomIdleAnimationRoutine());
        }

        public IEnumerator RandomIdleAnimationRoutine()
        {
            while (true)
            {
                // Waits a random 10 to 20 seconds between checks, and the loop runs as long as the
                // coroutine does.
                yield return new WaitForSeconds(10.0f + Random.value * 10.0f);
                
                // Compares against the shared static idle set instance, so an idle flourish plays
                // only while the plain idle loop runs uninterrupted.
                if (characterWrapper.CurrentAnimationSet == ANIMSET_IDLE && (!characterWrapper.IsAnimationSetInterrupted()))
                {
                    PlayOneTimeAnimation(Random.value > 0.5f ? ANIM_IDLE_1 : ANIM_IDLE_2);                    
                }
            }
        }

        void HandleCharacterAnimationEvent(Spine.Event e)
        {
            switch (e.Data.Name)
            {
                case EVENT_GRAB:
                    CharacterGrabNextBubble();
                    break;
                case EVENT_RELEASE:
                    CharacterReleaseNextBubble();
                    break;
                default:
                    // Any other event name is only logged, so a new event in the Spine clips needs
                    // its own case here.
                    Debug.LogWarning("Unhandled event in character animation.");
                    break;
            }
        }

        void CharacterGrabNextBubble()
        {
            if (_cannonBubbleBehaviour)
            {
                _cannonBubbleBehaviour.gameObject.SetActive(true);
                // SetParent keeps the world position, so the bubble is then moved 3 units below
                // its current spot. DOLocalMove slides it up to the hand follower's origin over
                // 0.2 seconds.
                _cannonBubbleBehaviour.transform.SetParent(characterHandFollower);

                // Off screen target position.
                _cannonBubbleBehaviour.transform.position += Vector3.down * 3;

                // Tween it in place.
                _cannonBubbleBehaviour.transform.DOLocalMove(Vector3.zero, 0.2f);

                // Switches the bubble's sorting order to the one set for being held by the
                // character.
                _cannonBubbleBehaviour.appearance.SetSortingOrderForCharacter();
            }
        }

        void CharacterReleaseNextBubble()
        {
            if (_cannonBubbleBehaviour)
            {
                _cannonBubbleBehaviour.gameObject.SetActive(true);
                _cannonBubbleBehaviour.transform.SetParent(bubbleTargetAnchor.transform);
                _cannonBubbleBehaviour.transform.DOLocalMove(Vector3.zero, 0.2f);	
                // Clearing the reference makes later release or jump-to-idle calls do nothing
                // until the next load.
                _cannonBubbleBehaviour = null;
            }
        }
    }
}
