/*
 * Turns screen taps and drag phases into CannonInputResult values for the cannon engine. Screen
 * points are changed to world points through the game camera, with z set to 0, before being tested
 * against the swap circles and the input anchor. A drag's Started phase only records whether it
 * began below the anchor (inverted input) and resets the angle filters. Later phases get an angle
 * from CannonAngleCalculator and report Aim while dragging or Shoot on release. The swap area and
 * the dead zone cancel aiming instead.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// angle is only set for Aim, Shoot and AimAndShoot; every other type leaves it at 0.
	/// </summary>
	public struct CannonInputResult
	{
		public CannonInputResultType type;
		public float angle;

		public CannonInputResult(CannonInputResultType type, float angle = 0f)
		{
			this.type = type;
			this.angle = angle;
		}
	}

	public class CannonInputHelper
	{
		private readonly Transform _inputCenterAnchor;
		private readonly BubblesSwapArea _swapArea;
		private readonly CannonAngleCalculator _cannonAngleCalculator;
		private readonly Camera _gameCamera;
		/// <summary>
		/// True when the gesture began below the input anchor; it is passed on to every angle
		/// calculation for that gesture.
		/// </summary>
		private bool _invertedInput;
		/// <summary>
		/// Set when a drag starts and cleared only by HandleShoot, so a drag cancelled in the dead
		/// zone or swap area leaves it set.
		/// </summary>
		private bool _isDragging;
		private Vector2 _latestDragPosition;

		public CannonInputHelper(Transform inputCenterAnchor, Camera gameCamera, BubblesSwapArea bubblesSwapArea)
		{
			_inputCenterAnchor = inputCenterAnchor;
			_gameCamera = gameCamera;
			_swapArea = bubblesSwapArea;
			_cannonAngleCalculator = new CannonAngleCalculator(_inputCenterAnchor, _gameCamera);
		}

		/// <summary>
		/// Replays the last drag position as InProgress while a drag is active.
		/// </summary>
		public void Update(float dt)
		{
			if (_isDragging)
			{
				HandleDrag(_latestDragPosition, GameplayInputEngine.DragInputState.InProgress);
			}
		}

		/// <summary>
		/// A tap in either swap circle requests a swap. Any other tap resets the filters and sets
		/// the inverted flag, and only a tap above the anchor and outside the dead zone shoots
		/// straight away. Every other tap returns the result with its default values.
		/// </summary>
		public CannonInputResult HandleTap(Vector2 position)
		{
			CannonInputResult result = new CannonInputResult();

			if (IsTouchInSwapArea(ScreenToWorld(position)))
			{
				result.type = CannonInputResultType.SwapBubbles;
			}
			else
			{
				_cannonAngleCalculator.ResetInputFilters();

				_invertedInput = ScreenToWorld(position).y < _inputCenterAnchor.position.y;

				bool isInDeadZone = false;
				float angle = _cannonAngleCalculator.Angle(position, _invertedInput, out isInDeadZone);

				if (!_invertedInput && !isInDeadZone)
				{
					result.type = CannonInputResultType.AimAndShoot;
					result.angle = angle;
				}
			}

			return result;
		}

		/// <summary>
		/// Any state without its own case ends aiming. The position is stored for every state so
		/// Update can replay it.
		/// </summary>
		public CannonInputResult HandleDrag(Vector2 position, GameplayInputEngine.DragInputState state)
		{
			CannonInputResult result;

			switch (state)
			{
				case GameplayInputEngine.DragInputState.Started:
					result = HandleDragStarted(position);
					break;
				case GameplayInputEngine.DragInputState.InProgress:
					result = HandleDragInProgress(position);
					break;
				case GameplayInputEngine.DragInputState.Ended:
					result = HandleDragEnded(position);
					break;
				default:
					result = new CannonInputResult(CannonInputResultType.StopAiming);
					break;
			}

			_latestDragPosition = position;
			return result;
		}


		/// <summary>
		/// Never aims by itself: the first angle comes with the first InProgress. A drag that
		/// starts in a swap circle is always treated as not inverted.
		/// </summary>
		private CannonInputResult HandleDragStarted(Vector2 position)
		{
			_isDragging = true;
			_cannonAngleCalculator.ResetInputFilters();

			if (IsTouchInSwapArea(ScreenToWorld(position)))
			{
				_invertedInput = false;
			}
			else
			{
				_invertedInput = ScreenToWorld(position).y < _inputCenterAnchor.position.y;
			}

			return new CannonInputResult(CannonInputResultType.None);
		}

		private CannonInputResult HandleDragInProgress(Vector2 position)
		{
			CannonInputResult result = HandleDragAfterStart(position, true);

			return result;
		}

		private CannonInputResult HandleDragEnded(Vector2 position)
		{
			CannonInputResult result = HandleDragAfterStart(position, false);

			return result;
		}


		/// <summary>
		/// Shared by InProgress (isDragging true) and Ended (false). In the swap area or the dead
		/// zone a running drag returns StopAiming, which hides the line and leaves the cannon
		/// turned. A release there returns RotateBack, so nothing is fired.
		/// </summary>
		private CannonInputResult HandleDragAfterStart(Vector2 position, bool isDragging)
		{
			CannonInputResult result = new CannonInputResult();

        	if (IsTouchInSwapArea(ScreenToWorld(position)))
			{
				_cannonAngleCalculator.ResetInputFilters();
				result.type = isDragging ? CannonInputResultType.StopAiming : CannonInputResultType.RotateBack;
        	}
			else
			{
				bool isInDeadZone;

				float angle = _cannonAngleCalculator.Angle(position, _invertedInput, out isInDeadZone);

				if (isInDeadZone)
				{
					_cannonAngleCalculator.ResetInputFilters();
					result.type = isDragging ? CannonInputResultType.StopAiming : CannonInputResultType.RotateBack;
				}
				else if (isDragging)
				{
					result = HandleAim(angle);
				}
				else
				{
					result = HandleShoot(angle);
				}
			}

			return result;
		}

		private CannonInputResult HandleAim(float angle)
		{
			CannonInputResult result = new CannonInputResult
			{
				type = CannonInputResultType.Aim,
				angle = angle
			};
			return result;
		}

		private CannonInputResult HandleShoot(float angle)
		{
			CannonInputResult result = new CannonInputResult();
			_isDragging = false;
			result.type = CannonInputResultType.Shoot;
			result.angle = angle;
			return result;
		}

		/// <summary>
		/// A touch counts only when it is strictly inside a circle. If the swap area is null, no
		/// touch counts.
		/// </summary>
		private bool IsTouchInSwapArea(Vector3 worldTouchPosition)
		{
			if (_swapArea != null)
			{
				float distanceFromCurrent = Vector3.Distance(worldTouchPosition, _swapArea.queuedBubbleSwapAreaCenter.position);
				if (distanceFromCurrent < _swapArea.queuedBubbleSwapAreaRadius)
				{
					return true;
				}

				float distanceFromNext = Vector3.Distance(worldTouchPosition, _swapArea.loadedBubbleSwapAreaCenter.position);
				if (distanceFromNext < _swapArea.loadedBubbleSwapAreaRadius)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// z is zeroed so the Distance checks only measure in the plane of the board.
		/// </summary>
		public Vector3 ScreenToWorld(Vector2 screenPosition)
		{
			Vector3 worldPosition = _gameCamera.ScreenToWorldPoint(screenPosition);
			worldPosition.z = 0;
			return worldPosition;
		}
	}
}
