/*
 * Runs the remove-hinge boost. It shows a tap target over the hinge of every bubble that is
 * completely on screen and refreshes those targets on each gameplay state change. A tap within one
 * world unit of the nearest target's hinge destroys that hinge, plays a helicopter or drop effect,
 * counts the boost as used and completes. A tap when there are no targets completes without
 * counting the boost. Listeners are added in HandleBoostRoutineStart and removed in HandleEnd only
 * if that routine ran.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.gameplay;

public class RemoveHingeBoostState : BaseBoostState
{
	private const float MAX_DISTANCE_TO_HINGE = 1f;

	[Inject]
	public IGameplayInputEngine _gameplayInputEngine { private get; set; }

	[Inject]
	public IHingesEngine _hingesEngine { private get; set; }

	[Inject]
	public ITapTargetOverlayEngine _tapTargetOverlayEngine { private get; set; }

	[Inject]
	public IGameplayCameraEngine _gameplayCameraEngine { private get; set; }

	[Inject]
	public IOverlayEffectsEngine _overlayEffectsEngine { private get; set; }

	[Inject]
	public GameplayStateModel _gameplayStateModel { private get; set; }

	[Inject]
	public IScrollingOverlayEffectsEngine _scrollingOverlayEffectsEngine { private get; set; }

	/// <summary>
	/// One entry per hinge that currently has a visible tap target. CalculateTargets keeps this
	/// list in step with the overlay.
	/// </summary>
	private readonly List<TapTargetData> _tapTargets = new List<TapTargetData>();

	/// <summary>
	/// The hinge picked by the tap. Hiding compares each target against it, so that target is
	/// hidden with a different flag.
	/// </summary>
	private HingeData _removedHinge;

	protected override BoostType BoostType
	{
		get
		{
			return BoostType.RemoveHinge;
		}
	}

	/// <summary>
	/// Targets are built before the listeners are attached, so a tap or state change always finds
	/// the list already filled.
	/// </summary>
	protected override void HandleBoostRoutineStart()
	{
		base.HandleBoostRoutineStart();
		_gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.REMOVE_HINGE_BOOST_ACTIVATION, true);
		CalculateTargets();
		_gameplaySignals.gameplayStateChangedSignal.AddListener(HandleGameplayStateChanged);
		_gameplayInputEngine.TapSignal.AddListener(HandleGameplayInputTap);
	}

	protected override void HandleEnd(alsanor.spiritbubbles.gameplay.foundation.State nextState)
	{
		base.HandleEnd(nextState);
		// Targets and listeners only exist after HandleBoostRoutineStart, so there is nothing to
		// tear down if it never ran.
		if (IsBoostRoutineStarted)
		{
			foreach (TapTargetData _tapTarget in _tapTargets)
			{
				_tapTargetOverlayEngine.HideTapTarget(_tapTarget, _tapTarget.hingeData == _removedHinge);
			}
			_gameplayUISignals.toUI.setNoTapTargetsMessageEnabled.Dispatch(false);
			_gameplayInputEngine.TapSignal.RemoveListener(HandleGameplayInputTap);
			_gameplaySignals.gameplayStateChangedSignal.RemoveListener(HandleGameplayStateChanged);
		}
	}

	private void HandleGameplayStateChanged()
	{
		CalculateTargets();
	}

	/// <summary>
	/// Compares the shown targets with the hinges on screen instead of rebuilding them, so
	/// unchanged targets stay shown. Example: targets {A,B} and on-screen hinges {B,C}: A is hidden
	/// and removed, C is shown and added, and B is left alone, giving {B,C}.
	/// </summary>
	private void CalculateTargets()
	{
		List<BubbleData> list = _gameplayStateModel.completelyOnScreenBubbles.FindAll((BubbleData bubbleData) => bubbleData.hinge != null);
		List<HingeData> converted = list.ConvertAll((BubbleData bubbleData) => bubbleData.hinge);
		// Walks backwards so RemoveAt does not shift the entries still to be checked.
		for (int num = _tapTargets.Count - 1; num >= 0; num--)
		{
			TapTargetData tapTargetData = _tapTargets[num];
			bool flag = converted.Exists((HingeData h) => h == tapTargetData.hingeData);
			if (!flag)
			{
				_tapTargetOverlayEngine.HideTapTarget(tapTargetData, tapTargetData.hingeData == _removedHinge);
				_tapTargets.RemoveAt(num);
			}
		}
		foreach (HingeData hingeData in converted)
		{
			bool flag2 = _tapTargets.Exists((TapTargetData t) => t.hingeData == hingeData);
			if (!flag2)
			{
				TapTargetData tapTargetData2 = new TapTargetData();
				tapTargetData2.position = _hingesEngine.GetHingePosition(hingeData);
				tapTargetData2.hingeData = hingeData;
				TapTargetData data = tapTargetData2;
				_tapTargetOverlayEngine.ShowTapTarget(data);
				_tapTargets.Add(data);
			}
		}
		// Shows the no-targets message exactly when the list ends up empty.
		_gameplayUISignals.toUI.setNoTapTargetsMessageEnabled.Dispatch(_tapTargets.Count == 0);
	}

	private void HandleGameplayInputTap(Vector2 position)
	{
		// With nothing to tap, any tap ends the boost without CountBoostAsUsed, so the boost is
		// not counted as used.
		if (_tapTargets.Count == 0)
		{
			Complete();
			return;
		}
		// Measures from each hinge's current position rather than the stored target position. The
		// strict less-than keeps the first of two equally near hinges.
		float num = float.MaxValue;
		Vector2 a = ScreenToWorld(position);
		HingeData hingeData = null;
		foreach (TapTargetData _tapTarget in _tapTargets)
		{
			Vector2 hingePosition = _hingesEngine.GetHingePosition(_tapTarget.hingeData);
			float magnitude = (hingePosition - a).magnitude;
			if (magnitude < num)
			{
				num = magnitude;
				hingeData = _tapTarget.hingeData;
			}
		}
		// The tap must be strictly under 1 world unit from the nearest hinge. Example: at 0.8 the
		// hinge is removed; at 1.0 nothing happens and the boost stays open.
		if (hingeData != null && num < 1f)
		{
			Activate();
			// Set before the hinge goes, as the state change that follows hides its target and
			// flags it as the removed one.
			_removedHinge = hingeData;
			// The position is read before the destroy command, so the effects start where the
			// hinge was.
			Vector2 hingePosition = _hingesEngine.GetHingePosition(hingeData);
			_gameplayNoAllocCommands.DestroyHingesCommand.Execute(hingeData);
			// Helicopter hinges release a helicopter effect; all other hinges drop with their own
			// sound.
			if (alsanor.spiritbubbles.gameplay.config.HingeTypeHelper.IsHingeTypeHelicopter(hingeData.hingeType))
			{
				AudioEngine.Instance.PlaySFX(Sounds.Gameplay.GP_HELICOPTER_HINGES, false, 0, 1.6f);
				_scrollingOverlayEffectsEngine.ReleaseHelicopter(hingePosition);
			}
			else
			{
				_gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.REMOVE_HINGE_BOOST_UNHINGE);
				_overlayEffectsEngine.DropHinge(hingePosition);
			}
			CountBoostAsUsed();
			Complete();
		}
	}

	/// <summary>
	/// Goes through the gameplay camera. The world point is cut back to its x and y.
	/// </summary>
	private Vector2 ScreenToWorld(Vector2 screenPosition)
	{
		Vector2 result = _gameplayCameraEngine.GetCamera().ScreenToWorldPoint(screenPosition);
		return result;
	}
}
