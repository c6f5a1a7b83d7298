/*
 * Shooting phase of a level. While it is active it keeps the cannon locked whenever a shot bubble
 * is in flight, rechecking on every gameplay state change. It turns boost button presses into
 * pushed boost states. It locks the cannon and drops its listeners when it ends. The CI_ methods
 * carry Conditional attributes, so calls to them are dropped unless SPIRIT_BUBBLES_CI is defined.
 */
using System.Collections.Generic;
using System.Diagnostics;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.gameplay.foundation;

public class ShootingState : InGameState
{
	[Inject]
	public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

	[Inject]
	public GameplayUISignals _gameplayUISignals { private get; set; }

	[Inject]
	public GameplayStateModel _gameplayStateModel { private get; set; }

	[Inject]
	public LevelModel _levelModel { private get; set; }

	[Inject]
	public CommandFactory _commandFactory { private get; set; }

	[Inject]
	public ICannonEngine _cannonEngine { private get; set; }

	[Inject]
	public IGridNodeEngine _gridNodeEngine { private get; set; }

	/// <summary>
	/// Listeners and the pause button are set before the base start runs. The lock reflects whether
	/// a shot is already in flight.
	/// </summary>
	protected override void HandleStart(State previousState)
	{
		_gameplayUISignals.fromUI.boostButtonPressed.AddListener(HandleBoostButton);
		_gameplaySignals.gameplayStateChangedSignal.AddListener(HandleGameplayStateChanged);
		_gameplayUISignals.toUI.setPauseButtonEnabled.Dispatch(true);
		_cannonEngine.UpdateLock(IsCannonLockRequired());
		base.HandleStart(previousState);
	}

	/// <summary>
	/// Locks the cannon in every case, so no shot can be fired while the next state, such as a
	/// pushed boost, is active.
	/// </summary>
	protected override void HandleEnd(alsanor.spiritbubbles.gameplay.foundation.State nextState)
	{
		base.HandleEnd(nextState);
		_cannonEngine.UpdateLock(true);
		_gameplayUISignals.fromUI.boostButtonPressed.RemoveListener(HandleBoostButton);
		_gameplaySignals.gameplayStateChangedSignal.RemoveListener(HandleGameplayStateChanged);
	}

	/// <summary>
	/// Each known boost type pushes a new state instance. Any other type is logged and no state is
	/// pushed.
	/// </summary>
	private void HandleBoostButton(BoostType boostType)
	{
		if (boostType == BoostType.RemoveHinge)
		{
			State nextState = new RemoveHingeBoostState();
			PushState(nextState);
		}
		else if (boostType == BoostType.Fireball)
		{
			FireballBoostState nextState2 = new FireballBoostState();
			PushState(nextState2);
		}
		else if (boostType == BoostType.BombRush)
		{
			BombRushBoostState nextState3 = new BombRushBoostState();
			PushState(nextState3);
		}
		else
		{
			SBDebug.LogError("Invalid boost type", boostType.ToString());
		}
	}

	private void HandleGameplayStateChanged()
	{
		_cannonEngine.UpdateLock(IsCannonLockRequired());
	}

	/// <summary>
	/// The cannon must stay locked for as long as the model holds an active shot bubble.
	/// </summary>
	private bool IsCannonLockRequired()
	{
		bool result = _gameplayStateModel.activeShotBubble != null;
		return result;
	}

	[Conditional("SPIRIT_BUBBLES_CI")]
	private void CI_AddDebugButtonListener()
	{
		_gameplayUISignals.fromUI.skipButtonDown.AddListener(HandleSkipButtonDown);
		_gameplayUISignals.fromUI.beatLevel.AddListener(HandleBeatLevel);
		_gameplayUISignals.fromUI.loseLevel.AddListener(HandleLoseLevel);
	}

	[Conditional("SPIRIT_BUBBLES_CI")]
	private void CI_RemoveDebugButtonListener()
	{
		_gameplayUISignals.fromUI.skipButtonDown.RemoveListener(HandleSkipButtonDown);
		_gameplayUISignals.fromUI.beatLevel.RemoveListener(HandleBeatLevel);
		_gameplayUISignals.fromUI.loseLevel.RemoveListener(HandleLoseLevel);
	}

	private void HandleSkipButtonDown()
	{
	}

	private void HandleBeatLevel()
	{
	}

	private void HandleLoseLevel()
	{
	}

	/// <summary>
	/// Picks the non-dropped node holding a bubble with the smallest y position. It explodes only
	/// that node, giving the falling-bubble-expired reason. Nothing happens if no node qualifies.
	/// </summary>
	[Conditional("SPIRIT_BUBBLES_CI")]
	private void CI_HandleSkipButtonDown()
	{
		GridNodeData gridNodeData = null;
		float num = float.MaxValue;
		foreach (GridNodeData gridNode in _levelModel.gridNodeList)
		{
			if (gridNode.BubbleData != null && !gridNode.isDropped)
			{
				float y = _gridNodeEngine.GetGridNodePosition(gridNode).y;
				if (num > y)
				{
					num = y;
					gridNodeData = gridNode;
				}
			}
		}
		if (gridNodeData != null)
		{
			_gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(new ExplodeGridNodesEffectData(new List<GridNodeData>
			{
				gridNodeData
			}, GridNodesExplosionReason.FallingBubbleExpired));
		}
	}

	[Conditional("SPIRIT_BUBBLES_CI")]
	private void CI_HandleBeatLevel()
	{
		// Advances the objective by what remains. Example: goal 10 and progress 7 give an update
		// of 3.
		_gameplayNoAllocCommands.UpdateObjectiveCommand.Execute(_objectivesModel.objectiveType, _objectivesModel.goal - _objectivesModel.progress);
	}

	[Conditional("SPIRIT_BUBBLES_CI")]
	private void CI_HandleLoseLevel()
	{
	}
}
