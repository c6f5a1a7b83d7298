/*
 * Drives the pigeon's Spine character sitting in a house. SetupWithSpineCharacter must run first,
 * because every other method uses the wrapper it stores. Idle mode shows the hide set and starts a
 * coroutine that now and then may mirror the pigeon and plays a peek. Flying stops that coroutine,
 * throwing interrupts the current set with a one-shot, and the animation's throw event is passed
 * on through pigeonThrowsHingeSignal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Spine;

using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{

	public class PigeonHouseCharacterBehaviour : MonoBehaviour
	{
		private const string EVENT_THROW = "throw";

		private const string ANIM_PEEK_1 = "peek1";
		private const string ANIM_PEEK_2 = "peek2";
		private const string ANIM_THROW = "throwScrew";

		private static readonly SpineCharacterAnimationSet ANIMSET_FLY = new SpineCharacterAnimationSet("flyStart", "flyLoop", null);
		private static readonly SpineCharacterAnimationSet ANIMSET_HIDE = new SpineCharacterAnimationSet("hide", null, null);

		public Signal pigeonThrowsHingeSignal = new Signal();

		SpineCharacterWrapper _characterWrapper;

		public ParticleSystem hideParticleSystem;

		Coroutine _idleRoutine;

		/// <summary>
		/// Connects this behaviour to the pigeon character
		/// </summary>
		public void SetupWithSpineCharacter(SpineCharacterWrapper spineCharacter)
		{
			_characterWrapper = spineCharacter;
			// With worldPositionStays false the character keeps its local transform, so it sits
			// relative to this object.
			_characterWrapper.transform.SetParent (transform, false);
			_characterWrapper.gameObject.SetActive (true);

			_characterWrapper.characterAnimationEventSignal.AddListener (HandleCharacterAnimationEvent);
		}

		public void PlayIdleAnimations()
		{
			hideParticleSystem.Play (true);
			_characterWrapper.SwitchToAnimationSet (ANIMSET_HIDE);
			// Stopping first keeps at most one idle coroutine running; _idleRoutine holds its
			// handle.
			StopIdleRoutine ();
			_idleRoutine = StartCoroutine (IdleRoutine ());
		}

		public void PlayFly()
		{
			StopIdleRoutine ();
			_characterWrapper.SwitchToAnimationSet(ANIMSET_FLY);

			AudioEngine.Instance.PlaySFX (Sounds.Gameplay.PIGEON_LEAVE_HOUSE, false, 0, 1, 2);
		}

		public void PlayThrowAnimation()
		{
			_characterWrapper.InterruptWithOneShotAnimation (ANIM_THROW);
		}
		
		void StopIdleRoutine()
		{
			if (_idleRoutine != null) {
				StopCoroutine (_idleRoutine);
				_idleRoutine = null;
			}
		}
		
		IEnumerator IdleRoutine()
		{
			yield return new WaitForSeconds (3);
			
			while(true)
			{	
				// Multiplying by ±1 chosen at random mirrors the current facing about half the
				// time.
				transform.localScale = new Vector3 (transform.localScale.x * (Random.value > 0.5 ? 1 : -1), transform.localScale.y, transform.localScale.z);

				// Play peek1 or peek2 at random
				_characterWrapper.InterruptWithOneShotAnimation (Random.value > 0.5f ? ANIM_PEEK_2 : ANIM_PEEK_1);

				// Wait for the animation to finish
				while(_characterWrapper.IsAnimationSetInterrupted())
				{
					// Yields one frame at a time until the peek one-shot ends.
					yield return null;
				}
				
				// Wait between 3 and 10 secodns between animations
				float waitTime = Random.Range(3f, 10f);
				yield return new WaitForSeconds(waitTime);
				
				// A throw can interrupt during the wait, so the loop waits for it to finish before
				// the next peek.
				while( _characterWrapper.IsAnimationSetInterrupted())
				{
					yield return null;
				}
			}
		}

		void HandleCharacterAnimationEvent(Spine.Event e)
		{
			switch(e.Data.Name)
			{
				case EVENT_THROW:
					pigeonThrowsHingeSignal.Dispatch ();
					break;
				default:
					// Events other than throw are only logged.
					Debug.LogWarning("Unhandled event in character animation.");
					break;
			}
		}
	}


}
