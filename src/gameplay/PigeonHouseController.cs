/*
 * After each gameplay state change, checks every pigeon house's bubbles and detaches any that left
 * the grid. Houses left without a valid bubble are destroyed. They are removed from the model at
 * once; then a coroutine per house waits a frame, counts the objective, plays the destruction and
 * sends the pigeon to the lowest remaining house or off screen. If any house fell, the camera
 * shakes and the explode-below-height command runs with the highest destroyed house's height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
	public class PigeonHouseController : BaseController
	{
		[Inject]
		public GameplaySignals _gameplaySignals {private get; set;}
		[Inject]
		public PigeonHouseModel _pigeonHouseModel {private get; set;}
		[Inject]
		public IPigeonHouseEngine _pigeonHouseEngine {private get; set;}
		[Inject]
		public ICameraShakeEngine _cameraShakeEngine {private get; set;}
		[Inject]
		public CoroutineRunner _coroutineRunner { private get; set; }
		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		protected override void OnPostConstruct()
		{
			_gameplaySignals.gameplayStateChangedSignal.AddListener(OnGameplayStateChange);
		}

		protected override void OnDeconstruct()
		{
			_gameplaySignals.gameplayStateChangedSignal.RemoveListener(OnGameplayStateChange);
		}

		void OnGameplayStateChange()
		{
			// Houses are only collected during the scan and removed afterwards, so the index loop
			// over pigeonHouses is not disturbed.
			List<PigeonHouseData> housesToDestroy = new List<PigeonHouseData>(1);

			for (int i = 0; i < _pigeonHouseModel.pigeonHouses.Count; i++)
			{
				PigeonHouseData pigeonData = _pigeonHouseModel.pigeonHouses[i];

				ValidateBubblesOfHouse(pigeonData);

				if(!pigeonData.HasValidBubble)
				{
					housesToDestroy.Add(pigeonData);
				}
			}

			// Find the highest destroyed pigeon house.
			float lowerYThreshold = 0;
			// The threshold starts at 0, so only positive heights raise it. Example: heights 3.5
			// and 7 give 7; a single height of -2 leaves 0.
			for (int i = 0; i < housesToDestroy.Count; i++)
			{
				PigeonHouseData housesToDestroyItem = housesToDestroy[i];
				// Height is the house's Y plus its cameraScrollOffset.
				float height = _pigeonHouseEngine.GetHousePosition(housesToDestroyItem).y + housesToDestroyItem.cameraScrollOffset;
				if (height > lowerYThreshold)
				{
					lowerYThreshold = height;
				}

				_pigeonHouseModel.pigeonHouses.Remove(housesToDestroyItem);
				_coroutineRunner.StartRoutine(DestroyHouseRoutine(housesToDestroyItem));
			}

			if (housesToDestroy.Count > 0)
			{
				_cameraShakeEngine.ShakeForPigeonHouse();
				_gameplayNoAllocCommands.ExplodeAllBubblesBelowHeightCommand.Execute(lowerYThreshold);
			}
		}

		IEnumerator DestroyHouseRoutine(PigeonHouseData house)
		{
			yield return null;

			_gameplayNoAllocCommands.UpdateObjectiveCommand.Execute(ObjectiveType.PigeonHouse, 1);
			yield return _pigeonHouseEngine.DestroyHouse(house);

			// This is read after the house was removed in the scan, so it refers to a remaining
			// house or null.
			if(_pigeonHouseModel.LowestPigeonHouse != null) {
				yield return _pigeonHouseEngine.FlyPigeonToNextHouse(_pigeonHouseModel.LowestPigeonHouse);
				_pigeonHouseEngine.ActivatePigeonIdleAnimations(_pigeonHouseModel.LowestPigeonHouse);
				_gameplayNoAllocCommands.PlaySoundCommand.Execute(new PlaySoundCommand.Data().ConfigureAsSFX(Sounds.Gameplay.PIGEON_ENTER_HOUSE));
			}
			else {
				_pigeonHouseEngine.FlyPigeonOutOfTheScreen();
			}
		}

		void ValidateBubblesOfHouse(PigeonHouseData pigeonHousedata)
		{
			ValidateBubble(PigeonHouseBubblePosition.TopLeft, ref pigeonHousedata);
			ValidateBubble(PigeonHouseBubblePosition.TopRight, ref pigeonHousedata);
			ValidateBubble(PigeonHouseBubblePosition.BottomRight, ref pigeonHousedata);
			ValidateBubble(PigeonHouseBubblePosition.BottomLeft, ref pigeonHousedata);
			ValidateBubble(PigeonHouseBubblePosition.Bottom, ref pigeonHousedata);
		}

		void ValidateBubble(PigeonHouseBubblePosition position, ref PigeonHouseData pigeonHousedata)
		{
			int arrayIndex = (int) position;

			// A slot is handled only when it is non-null and its bubble is no longer in Grid
			// state; the index is the position's enum value.
			if (pigeonHousedata.connectedBubbles[arrayIndex] != null && pigeonHousedata.connectedBubbles[arrayIndex].state != BubbleState.Grid)
			{
				_pigeonHouseEngine.DestroyJoints(pigeonHousedata, position);

				// Clearing the slot keeps the same bubble from being detached again on a later
				// state change.
				pigeonHousedata.SetBubble(position, null);
			}
		}
	}
}
