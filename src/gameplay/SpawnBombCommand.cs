/*
 * Gets candidate bubbles from FindCandidates, puts an inactive bomb on one of them inside a
 * gameplay-state-change bracket, and reports whether it could. Subclasses change only where the
 * bomb may go, by overriding FindCandidates. CanTakePowerUp is the shared rule for which bubble
 * may take one.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Puts a bomb on an on-screen grid bubble.
    /// </summary>
    public class SpawnBombCommand : SpawnPowerUpCommand
    {
        [Inject] public GameplayStateModel _gameplayStateModel { protected get; set; }
        [Inject] public LogicModel _logicModel { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public override bool Execute(bool isCompanionSpawn)
        {
            List<BubbleData> candidates = FindCandidates();
            // With no candidate, the method returns false before any state change begins, so
            // nothing is marked dirty.
            if (candidates.Count == 0)
            {
                return false;
            }

            BubbleData bubble = candidates.Any();
            _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
            bubble.powerUp = new PowerUpData { type = PowerUpType.Bomb, state = PowerUpState.Inactive };
            _gameplayStateModel.isDirty = true;
            _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
            Debug.Log("Bomb spawned on a " + bubble.color + " bubble");
            return true;
        }

        /// <summary>
        /// The free bubbles of the switched-on power-up attractors first, else any free bubble on
        /// screen.
        /// </summary>
        protected virtual List<BubbleData> FindCandidates()
        {
            List<BubbleData> candidates = new List<BubbleData>();
            foreach (PowerUpAttractorSwitchBlock attractor in _logicModel.powerUpAttractorSwitches)
            {
                // Attractor nodes without a bubble are skipped. The rest are mapped to their
                // bubbles and filtered, and each attractor's results are added to one list.
                candidates.AddRange(attractor.GetAttractingGridNodes().FindAll(n => n.BubbleData != null).ConvertAll(n => n.BubbleData).FindAll(CanTakePowerUp));
            }
            if (candidates.Count == 0)
            {
                // The fallback list replaces the empty one rather than being added to it.
                candidates = _gameplayStateModel.onScreenBubbles.FindAll(CanTakePowerUp);
            }
            return candidates;
        }

        protected static bool CanTakePowerUp(BubbleData bubble)
        {
            // Only a grid bubble with neither a power-up nor a pigeon house qualifies, so shot
            // bubbles are never chosen.
            return bubble.state == BubbleState.Grid && bubble.powerUp == null && bubble.pigeonHouse == null;
        }
    }
}
