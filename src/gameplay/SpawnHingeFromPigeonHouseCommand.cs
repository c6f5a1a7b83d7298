/*
 * Makes the pigeon in the lowest house throw a hinge onto a bubble. Valid bubbles on grid nodes
 * under hinge attractor switches are tried first, then any valid on-screen bubble. For the chosen
 * target it resets the house's penalty counter and plays the throw facing the target. It then
 * waits for the engine's throw signal, which supplies the launch point. The flight and attachment
 * go ahead only while the target is still in the grid; otherwise the disappointed sound plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class SpawnHingeFromPigeonHouseCommand : AsyncCommand
	{
		[Inject]
		public PigeonHouseModel _pigeonHouseModel {private get; set;}
		[Inject]
		public GameplayStateModel _gameplayStateModel {private get; set;}
		[Inject]
		public LogicModel _logicModel {private get; set;}
		[Inject]
		public CommandFactory _commandFactory {private get; set;}
		[Inject]
		public IPigeonHouseEngine _pigeonHouseEngine {private get; set;}
		[Inject]
		public IOverlayEffectsEngine _overlayEffectsEngine {private get; set;}
		[Inject]
		public IBubblesEngine _bubblesEngine {private get; set;}
		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands {private get; set;}

		/// <summary>
		/// Set before the wait and cleared by HandleThrowSignal; Run polls it each frame and stays
		/// there until the signal arrives.
		/// </summary>
		bool _isWaitingForThrowSignal;
		Vector2 _throwOrigin;

		protected override IEnumerator Run ()
		{
			if (_pigeonHouseModel.LowestPigeonHouse != null) {

				// find hinge candidates for this house
				// first, search in hinge attractor bubbles

				List<GridNodeData> gridNodesUnderHingeAttractors = new List<GridNodeData> ();
				foreach (HingeAttractorSwitchBlock hingeAttractor in _logicModel.hingeAttractorSwitches) {
					gridNodesUnderHingeAttractors.AddRange (hingeAttractor.GetAttractingGridNodes ());
				}

				// Keeps only nodes holding a bubble, maps them to their bubbles, then keeps the
				// valid targets.
				List<BubbleData> hingeTargetBGs = gridNodesUnderHingeAttractors.FindAll (n => n.BubbleData != null).ConvertAll (n => n.BubbleData).FindAll (IsValidHingeTarget);

				// if not found in attractors, use any bubble
				if (hingeTargetBGs.Count == 0) {
					hingeTargetBGs = _gameplayStateModel.onScreenBubbles.FindAll (IsValidHingeTarget);
				}

				if (hingeTargetBGs.Count > 0) {

					BubbleData hingeTargetBG = hingeTargetBGs.Any ();
					Vector2 targetPosition = _bubblesEngine.GetBubblePosition (hingeTargetBG);
					Vector2 housePosition = _pigeonHouseEngine.GetHousePosition (_pigeonHouseModel.LowestPigeonHouse);
					
					// Zeroed here, so penalty counting toward the next throw starts over.
					_pigeonHouseModel.LowestPigeonHouse.penaltyCounter = 0;

					// start animation and wait for signal
					_isWaitingForThrowSignal = true;
					// The listener is added before the animation starts, so the throw event cannot
					// be missed.
					_pigeonHouseEngine.ThrowHingeSignal.AddListener (HandleThrowSignal);

					// True when the target lies left of the house.
					_pigeonHouseEngine.PlayThrowHingeAnimation (targetPosition.x < housePosition.x);

					_gameplayNoAllocCommands.PlaySoundCommand.Execute (new PlaySoundCommand.Data ().ConfigureAsSFX (Sounds.Gameplay.PIGEON_HOUSE_HINGE_THROW));
					
					// wait for throw signal
					while (_isWaitingForThrowSignal) {
						yield return null;
					}

					_pigeonHouseEngine.ThrowHingeSignal.RemoveListener (HandleThrowSignal);
					
					// hinge actually connects when animation finishes
					if (hingeTargetBG.state == BubbleState.Grid) {
						_gameplayNoAllocCommands.PlaySoundCommand.Execute (new PlaySoundCommand.Data ().ConfigureAsSFX (Sounds.Gameplay.PIGEON_HOUSE_HINGE_FLIGHT));
						yield return _overlayEffectsEngine.ThrowHinge (_throwOrigin, hingeTargetBG);
					}

					if (hingeTargetBG.state == BubbleState.Grid) {
						_gameplayNoAllocCommands.PlaySoundCommand.Execute (new PlaySoundCommand.Data ().ConfigureAsSFX (Sounds.Gameplay.PIGEON_HOUSE_HINGE_ATTACH));
						_gameplayNoAllocCommands.BuildHingeForBubbleCommand.Execute (HingeType.Normal, hingeTargetBG);
					} else {
						_gameplayNoAllocCommands.PlaySoundCommand.Execute (new PlaySoundCommand.Data ().ConfigureAsSFX (Sounds.Gameplay.PIGEON_DISAPPOINTED, 1, 1, Sounds.Gameplay.PIGEON_DISAPPOINTED_VARIATIONS));
					}
				}
			}
		}

		static bool IsValidHingeTarget (BubbleData bubbleData)
		{
			// A target has no hinge, no pigeon house and no power-up, and its node is connected to
			// other nodes.
			return bubbleData.hinge == null
			&& bubbleData.pigeonHouse == null
			&& bubbleData.GridNodeData.IsConnectedToOtherNodes
			&& bubbleData.powerUp == null;
		}

		void HandleThrowSignal (Vector2 position)
		{
			_throwOrigin = position;
			_isWaitingForThrowSignal = false;
		}
	}
}
