/*
 * Closes a gameplay state change. When the outermost change ends with the dirty flag set, it
 * rebuilds the derived lists in GameplayStateModel from the level and notifies listeners. The
 * rebuild clears each list and resets every grid bubble's fully-on-screen flag. It then sorts
 * bubbles by state into shot, falling and on-screen sets, gathers active power-ups and dispatches
 * gameplayStateChangedSignal.
 */
using alsanor.spiritbubbles.gameplay;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class EndGameplayStateChangeCommand : BaseNoAllocCommand
	{
		[Inject]
		public GameplaySignals _gameplaySignals { private get; set; }

		[Inject]
		public GameplayStateModel _gameplayStateModel { private get; set; }

		[Inject]
		public LevelModel _levelModel { private get; set; }

		[Inject]
		public ILevelScrollEngine _levelScrollEngine { private get; set; }

		[Inject]
		public IBubblesEngine _bubblesEngine { private get; set; }

		public void Execute()
		{
			_gameplayStateModel.lockCount -= 1;

			// Inner ends of nested changes only decrement; the rebuild waits for the count to
			// reach zero and is skipped if nothing set isDirty.
			if(_gameplayStateModel.lockCount <= 0 && _gameplayStateModel.isDirty)
			{
				UpdateGameplayStateModel();
			}
		}

		private void UpdateGameplayStateModel()
		{
			// lastShotBubble is not reset here, so it keeps the last shot bubble seen even after
			// that shot has ended.
			_gameplayStateModel.isDirty = false;
			_gameplayStateModel.activeShotBubble = null;
			_gameplayStateModel.fallingBubbles.Clear();
			_gameplayStateModel.onScreenBubbles.Clear();
			_gameplayStateModel.completelyOnScreenColors.Clear();
			_gameplayStateModel.completelyOnScreenBubbles.Clear();
			_gameplayStateModel.activePowerUps.Clear();

			float screenTopY = _levelScrollEngine.GetCurrentScreenTopY();

			foreach(GridNodeData gridNodeData in _levelModel.gridNodeList)
			{
				BubbleData bubbleData = gridNodeData.BubbleData;
				if(bubbleData != null)
				{
					bubbleData.isCompletelyOnScreen = false;

					if(bubbleData.state == BubbleState.Shot)
					{
						_gameplayStateModel.lastShotBubble = bubbleData;
						_gameplayStateModel.activeShotBubble = bubbleData;
					}
					else
					if(bubbleData.state == BubbleState.Falling)
					{
						_gameplayStateModel.fallingBubbles.Add(bubbleData);
					}
					else
					if(bubbleData.state == BubbleState.Grid && bubbleData.GridNodeData.isOnScreen)
					{
						_gameplayStateModel.onScreenBubbles.Add(bubbleData);

						Vector2 bubblePosition = _bubblesEngine.GetBubblePosition(bubbleData);
						// A grid bubble counts as completely on screen only when its y is below
						// the screen top; for example, top 10 and bubble y 9.5.
						if(screenTopY > bubblePosition.y)
						{
							_gameplayStateModel.completelyOnScreenBubbles.Add(bubbleData);
							_gameplayStateModel.completelyOnScreenColors.Add(bubbleData.color);
							bubbleData.isCompletelyOnScreen = true;
						}
					}
				}
			}

			foreach(PowerUpData powerUpData in _levelModel.powerUpDataList)
			{
				if(powerUpData.state == PowerUpState.Active)
				{
					_gameplayStateModel.activePowerUps.Add(powerUpData);
				}
			}

			_gameplaySignals.gameplayStateChangedSignal.Dispatch();
		}
	}
}
