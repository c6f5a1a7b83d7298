/*
 * Keeps the cannon's visuals in step with the cannon model and turns pointer input into aim, shoot
 * and swap requests. The current and next bubbles appear as pooled views under the loaded and
 * queued anchors; Load, RemoveCurrentBubble, Swap and ChangeBubbleColor each check those views
 * against the model data they are given. Input goes through CannonInputHelper to a
 * CannonInputResult, then HandleInputResult either rotates the cannon and redraws the aiming line
 * or dispatches RequestShootBubble or RequestSwapBubbles for outside code to act on. Input has no
 * effect while a swap tween runs or the engine is locked, and it starts locked. Awake must run
 * before any input arrives, because it creates the input helper and the aiming line builder.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;
using UnityEngine.UI;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
	public class CannonEngine : BaseEngine, ICannonEngine
	{
		/// <summary>
		/// Payload of RequestShootBubble. predictedBouncesCount is taken from the last aiming line
		/// drawn, so a firework shot, which draws no line, carries the count from the previous aim.
		/// </summary>
		public struct ShootBubbleVO
		{
			public Vector3 startPosition;
			public float angle;
			public int predictedBouncesCount;
			public bool isFireworkBubble;
		}

		/// <summary>
		/// Shared duration for every tween here: reloads, swaps, the shots-left pulse, hide/show
		/// and rotating back.
		/// </summary>
		private const float LOADING_TIME = 0.3f;
		private const float AIMING_LINE_MAX_LENGTH = 18f;
		private const int AIMING_LINE_MAX_BOUNCES = 2;

		public Transform cannonBody;
		public Transform queuedBubbleAnchor;
		public Transform loadedBubbleAnchor;
		public Transform aimingLineAnchor;
		public Transform inputAnchor;
		public Transform cannonContainer;
		public AimingLineBehaviour aimingLine;
		public BubblesSwapArea bubblesSwapArea;
		public BubbleBehaviour bubblePrefabForGettingRadius;
		public Camera gameCamera;
		public TextMeshPro shotsLeftText;
		public CannonBubblesPool cannonBubblesPool;
		public CannonCharacter cannonCharacter;
		public CompanionCharacter companionCharacter;
		/// <summary>
		/// Views for the model's current and next bubble; the current one is null between
		/// RemoveCurrentBubble and the next Load.
		/// </summary>
		private CannonBubbleBehaviour _currentBubbleBehaviour;
		private CannonBubbleBehaviour _nextBubbleBehaviour;
		private CannonInputHelper _cannonInputHelper;
		private BubbleAimingLineBuilder _aimingLineBuilder;
		/// <summary>
		/// True while a Swap tween runs; HandleInputResult ignores input until the tween's
		/// completion callback clears it.
		/// </summary>
		private bool _isAnimating;
		private bool _isLocked;
		private bool _isAiming;
		/// <summary>
		/// Replayed by HandleUpdate every frame while aiming.
		/// </summary>
		private Vector2 _lastDragPosition;
		private int _lastPredictedBouncesCount;
		/// <summary>
		/// Starts at 0, so a first display of 0 shots sets the text without the scale pulse.
		/// </summary>
		private int _currentDisplayedShotsAmount;
		/// <summary>
		/// Set during the 0.1 s hold after a shot, so a RotateBack requested in that window does
		/// nothing.
		/// </summary>
		private bool _isDelayedRotateBackRunning;
		private FlickRejector _flickRejector;
		private bool _isCharacterLoadingEnabled = true;

		/// <summary>
		/// The engine starts locked, so input is ignored until UpdateLock(false) is called.
		/// </summary>
		public CannonEngine()
		{
			_isLocked = true;
			RequestShootBubble = new Signal<ShootBubbleVO>();
			RequestSwapBubbles = new Signal();
			_flickRejector = new FlickRejector();
		}

		/// <summary>
		/// Reconciles the views with the model in three ordered steps. First, if the current slot
		/// is empty and the queued view already belongs to the new current bubble, that view slides
		/// to the loaded anchor instead of a new one being spawned. Then it fills an empty current
		/// slot and then an empty next slot. Example: after a shot of A with B queued,
		/// RemoveCurrentBubble empties the slot, and Load(B, C) moves B's view forward and spawns C
		/// in the queue.
		/// </summary>
		public void Load(CannonBubbleData currentBubble, CannonBubbleData nextBubble)
		{
			cannonCharacter.ReleaseAnyGrabbedBubble();

			// Swap
			if (_currentBubbleBehaviour == null && currentBubble != null && _nextBubbleBehaviour != null && _nextBubbleBehaviour.data == currentBubble)
			{
				_nextBubbleBehaviour.transform.SetParent(loadedBubbleAnchor, true);
				_nextBubbleBehaviour.appearance.SetSortingOrderForLoaded();

				_nextBubbleBehaviour.transform.DOLocalMove(Vector3.zero, LOADING_TIME)
					.OnComplete(() => { _isAnimating = false; });

				_currentBubbleBehaviour = _nextBubbleBehaviour;
				_nextBubbleBehaviour = null;
			}

			// First bubble replenish
			if (_currentBubbleBehaviour == null && currentBubble != null)
			{
				_currentBubbleBehaviour = CreateCannonBubble(currentBubble, loadedBubbleAnchor);
			}

			// Next bubble replenish
			if (_nextBubbleBehaviour == null && nextBubble != null)
			{
				// The queued bubble is handed to the character's load animation unless a win or
				// lose animation turned that off.
				_nextBubbleBehaviour = CreateCannonBubble(nextBubble, queuedBubbleAnchor);

				if (_isCharacterLoadingEnabled)
				{
					cannonCharacter.PlayLoadAnimation(_nextBubbleBehaviour);
				}
			}
		}

		/// <summary>
		/// Throws if the view and the model are out of step. Otherwise it returns the view to the
		/// pool and leaves the current slot empty for the next Load.
		/// </summary>
		public void RemoveCurrentBubble(CannonBubbleData bubble)
		{
			if (_currentBubbleBehaviour.data != bubble)
			{
				throw new UnityException("Engine current bubble doesn't match the model");
			}

			CannonBubbleBehaviour view = GetBehaviourFromData<CannonBubbleBehaviour>(bubble);
			cannonBubblesPool.Despawn(view);

			_currentBubbleBehaviour = null;
		}

		/// <summary>
		/// Expects the model to be swapped already: the new current bubble must be the old next
		/// view's data, and the reverse. Reparenting through transform.parent keeps world
		/// positions, so the local tweens to zero slide the bubbles across to each other's anchor.
		/// The field swap at the end keeps the references in step with the new parents.
		/// </summary>
		public void Swap(CannonBubbleData currentBubble, CannonBubbleData nextBubble)
		{
			if (currentBubble != _nextBubbleBehaviour.data || nextBubble != _currentBubbleBehaviour.data)
			{
				throw new UnityException("Engine current & next bubbles don't match the model");
			}

			cannonCharacter.JumpBackToIdleIfLoading();

			_currentBubbleBehaviour.transform.parent = queuedBubbleAnchor;
			_nextBubbleBehaviour.transform.parent = loadedBubbleAnchor;
			_nextBubbleBehaviour.appearance.SetSortingOrderForLoaded();

			_isAnimating = true;
			_currentBubbleBehaviour.transform.DOLocalMove(Vector3.zero, LOADING_TIME);
			_nextBubbleBehaviour.transform.DOLocalMove(Vector3.zero, LOADING_TIME)
				.OnComplete(() => { _isAnimating = false; });

			CannonBubbleBehaviour swapTemp = _nextBubbleBehaviour;
			_nextBubbleBehaviour = _currentBubbleBehaviour;
			_currentBubbleBehaviour = swapTemp;
		}

		/// <summary>
		/// Only the two bubbles the cannon holds can be recolored.
		/// </summary>
		public void ChangeBubbleColor(CannonBubbleData bubble)
		{
			CannonBubbleBehaviour cannonBubbleBehaviour = GetBehaviourFromData<CannonBubbleBehaviour>(bubble);
			if (cannonBubbleBehaviour != _currentBubbleBehaviour && cannonBubbleBehaviour != _nextBubbleBehaviour)
			{
				throw new UnityException("Trying to change color of unknown cannon bubble");
			}

			cannonBubbleBehaviour.SetColor(bubble.color);
		}

		/// <summary>
		/// Only the change from unlocked to locked rotates the cannon back; repeated locks do
		/// nothing more.
		/// </summary>
		public void UpdateLock(bool isLocked)
		{
			bool wasLocked = _isLocked;
			_isLocked = isLocked;
			if (_isLocked && !wasLocked)
			{
				RotateBack();
			}
		}

		public void HandleDragInput(Vector2 position, GameplayInputEngine.DragInputState state)
		{
			CannonInputResult result = _cannonInputHelper.HandleDrag(position, state);
			HandleInputResult(result);
			// Stored after handling so HandleUpdate can repeat the same position.
			_lastDragPosition = position;
		}

		public void HandleTapInput(Vector2 position)
		{
			CannonInputResult result = _cannonInputHelper.HandleTap(position);
			HandleInputResult(result);
		}

		/// <summary>
		/// While aiming, the last drag position is fed again as InProgress each frame, so the aim
		/// is worked out again even when the pointer does not move.
		/// </summary>
		public void HandleUpdate(float dt)
		{
			if (_isAiming)
			{
				HandleDragInput(_lastDragPosition, GameplayInputEngine.DragInputState.InProgress);
			}
		}

		/// <summary>
		/// Bypasses the input gate and the flick rejector, and hides the aiming line rather than
		/// flashing it.
		/// </summary>
		public void ShootFireworkBubble(float angle)
		{
			Shoot(angle, false, true);
		}

		/// <summary>
		/// Pulses the counter only when the value changes. Kill with complete=true first finishes
		/// any running pulse, so the new pulse always starts from scale 1.5.
		/// </summary>
		public void SetShotsLeftDisplay(int amount)
		{
			if (_currentDisplayedShotsAmount != amount)
			{
				_currentDisplayedShotsAmount = amount;
				DOTween.Kill(shotsLeftText.transform, true);
				shotsLeftText.transform.localScale = Vector3.one * 1.5f;
				shotsLeftText.transform.DOScale(Vector3.one, LOADING_TIME);
			}

			shotsLeftText.text = amount.ToString();
		}

		/// <summary>
		/// Winning and Losing stop Load from playing the load animation, and only Idle turns it
		/// back on. Cheer leaves that setting unchanged.
		/// </summary>
		public void PlayCharacterAnimation(CannonCharacterAnimation animation)
		{
			switch (animation)
			{
				case CannonCharacterAnimation.Idle:
					_isCharacterLoadingEnabled = true;
					cannonCharacter.PlayIdleAnimation();
					break;
				case CannonCharacterAnimation.Cheer:
					cannonCharacter.PlayCheerAnimation();
					break;
				case CannonCharacterAnimation.Winning:
					_isCharacterLoadingEnabled = false;
					cannonCharacter.PlayWinAnimation();
					break;
				case CannonCharacterAnimation.Losing:
					_isCharacterLoadingEnabled = false;
					cannonCharacter.PlayLooseAnimation();
					break;
			}
		}

		/// <summary>
		/// DOKill stops any Show in progress, so the last call between Hide and Show decides where
		/// the container ends up.
		/// </summary>
		public void Hide()
		{
			cannonContainer.DOKill();
			cannonContainer.DOLocalMoveY(-10, LOADING_TIME);
		}

		public void Show()
		{
			cannonContainer.DOKill();
			cannonContainer.DOLocalMoveY(0, LOADING_TIME);
		}

		public BubblesSwapArea.Data GetSwapAreaData()
		{
			return bubblesSwapArea.GetSwapAreaData();
		}

		public Signal<ShootBubbleVO> RequestShootBubble { get; private set; }
		public Signal RequestSwapBubbles { get; private set; }

		protected void Awake()
		{
			// The aiming line uses the bubble prefab's collision radii, so the predicted path
			// matches the real bubble size.
			_cannonInputHelper = new CannonInputHelper(inputAnchor, gameCamera, bubblesSwapArea);
			_aimingLineBuilder = new BubbleAimingLineBuilder(bubblePrefabForGettingRadius.GetCollisionRadius(), bubblePrefabForGettingRadius.GetPreCollisionRadius());
		}

		/// <summary>
		/// Spawns a view from the pool at the anchor's origin and links it to its data, which is
		/// what lets GetBehaviourFromData find it later.
		/// </summary>
		private CannonBubbleBehaviour CreateCannonBubble(CannonBubbleData bubbleData, Transform anchor)
		{
			CannonBubbleBehaviour spawnedBubble = cannonBubblesPool.Spawn(anchor);
			spawnedBubble.transform.localPosition = Vector3.zero;
			spawnedBubble.SetColor(bubbleData.color);
			AttachBehaviourToData(bubbleData, spawnedBubble);

			return spawnedBubble;
		}

		/// <summary>
		/// The helper has already updated its own drag state before this gate, so input dropped
		/// here still moves the helper's state forward.
		/// </summary>
		private void HandleInputResult(CannonInputResult result)
		{
			if (_isAnimating || _isLocked)
			{
				return;
			}

			switch (result.type)
			{
				case CannonInputResultType.Aim:
					// Finishes any rotate-back tween so it cannot overwrite the angle set directly
					// on the next line.
					cannonBody.transform.DOComplete();
					cannonBody.transform.rotation = Quaternion.Euler(0, 0, result.angle);
					_lastPredictedBouncesCount = ShowAimingLine(result.angle, false);
					// Ducking uses hysteresis: the cannon character starts ducking above 45° and
					// only stops below 35°, and likewise at -70° and -60°. The companion's
					// thresholds depend on the cannon character's state as just set: at 50° the
					// cannon character ducks, so the companion uses 60° and -35°.
					cannonCharacter.IsDucking = result.angle > (cannonCharacter.IsDucking ? 35 : 45) || result.angle < (cannonCharacter.IsDucking ? -60 : -70);
					companionCharacter.IsDucking = result.angle > (cannonCharacter.IsDucking ? 60 : 70) || result.angle < (cannonCharacter.IsDucking ? -35 : -45);
					_flickRejector.Record(result.angle, Time.time);
					break;
				case CannonInputResultType.Shoot:
				{
					// The release angle is recorded first so the rejector compares it with the
					// aiming samples before it.
					_flickRejector.Record(result.angle, Time.time);
					// A release that follows recent aiming samples can shoot at the settled angle
					// rather than the last sampled one.
					float angle = _flickRejector.GetNoFlickAngle();
					Shoot(angle, true, false);
				}
					break;
				// A tap-shot has no aiming samples, so its angle goes straight to Shoot.
				case CannonInputResultType.AimAndShoot:
					Shoot(result.angle, true, false);
					break;
				case CannonInputResultType.StopAiming:
					aimingLine.Hide();
					break;
				case CannonInputResultType.RotateBack:
					RotateBack();
					aimingLine.Hide();
					break;
				case CannonInputResultType.SwapBubbles:
					RequestSwapBubbles.Dispatch();
					break;
			}

			// The flick buffer survives only through a run of Aim results. _isAiming also controls
			// whether HandleUpdate replays the drag.
			if (result.type != CannonInputResultType.Aim)
			{
				_flickRejector.Reset();
			}
			_isAiming = result.type == CannonInputResultType.Aim;
		}

		/// <summary>
		/// Does nothing during the post-shot hold; DelayedRotateBack clears the flag before it
		/// calls this method.
		/// </summary>
		private void RotateBack()
		{
			if (_isDelayedRotateBackRunning)
			{
				return;
			}

			cannonCharacter.IsDucking = false;
			companionCharacter.IsDucking = false;

			cannonBody.transform.DOKill();
			cannonBody.transform.DORotate(new Vector3(0, 0, 0), LOADING_TIME);
		}

		/// <summary>
		/// Needs a current bubble, because the line takes its color. The first and last trajectory
		/// points count as start and end, so 4 points give 2 bounces.
		/// </summary>
		private int ShowAimingLine(float angle, bool isHidingAfterShow)
		{
			_aimingLineBuilder.BubbleColor = _currentBubbleBehaviour.data.color;
			List<Vector3> trajectory = _aimingLineBuilder.GetTrajectory(aimingLineAnchor.position, angle);
			int bouncesCount = trajectory.Count - 2;
			if (isHidingAfterShow)
			{
				aimingLine.ShowAndHide(trajectory, _currentBubbleBehaviour.data.color.ToColor());
			}
			else
			{
				aimingLine.Show(trajectory, _currentBubbleBehaviour.data.color.ToColor());
			}
			return bouncesCount;
		}

		/// <summary>
		/// Snaps the cannon to the shot angle and starts the timed rotate-back. It flashes the
		/// aiming line for normal shots and hides it for fireworks, then dispatches the shot
		/// request from the cannon body's position.
		/// </summary>
		private void Shoot(float angle, bool isShowingAimingLine, bool isFireworkBubble)
		{
			cannonBody.transform.DOComplete();
			cannonBody.transform.rotation = Quaternion.Euler(0, 0, angle);
			StartCoroutine(DelayedRotateBack(angle));

			if (isShowingAimingLine)
			{
				_lastPredictedBouncesCount = ShowAimingLine(angle, true);
			}
			else
			{
				aimingLine.Hide();
			}

			RequestShootBubble.Dispatch(new ShootBubbleVO
			{
				startPosition = cannonBody.transform.position,
				angle = angle,
				predictedBouncesCount = _lastPredictedBouncesCount,
				isFireworkBubble = isFireworkBubble
			});
		}

		/// <summary>
		/// Holds the cannon at the shot angle for 0.1 s, during which RotateBack does nothing. It
		/// clears the flag before calling RotateBack, so that call is not skipped.
		/// </summary>
		private IEnumerator DelayedRotateBack(float angle)
		{
			_isDelayedRotateBackRunning = true;
			cannonBody.transform.DOKill();
			cannonBody.transform.rotation = Quaternion.Euler(0, 0, angle);
			yield return new WaitForSeconds(0.1f);
			_isDelayedRotateBackRunning = false;
			RotateBack();
		}
	}
}
