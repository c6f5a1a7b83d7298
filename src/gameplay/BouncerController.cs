/*
 * Reacts to bouncer events. When a plain bouncer, a string-bouncer pin or a link between two pins
 * reaches the level bottom sensor, it destroys it through the bouncers engine and keeps the pin
 * graph consistent. Each pin's connection and adjacency lists drop the removed links, and a pin
 * left with no neighbours is destroyed too. When a reactive bouncer activates, it runs a pulse
 * wave unless the engine reports that bouncer culled against the current scroll culling line.
 * Listeners are added in OnPostConstruct and removed in OnDeconstruct with the same handlers.
 */
using alsanor.spiritbubbles.foundation;


namespace alsanor.spiritbubbles.gameplay
{
    public class BouncerController : BaseController
    {
        #region Injects

        [Inject]
        public IBouncersEngine _bouncersEngine { private get; set; }
        [Inject]
        public ILevelBottomSensorEngine _levelBottomSensorEngine { private get; set; }
        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject]
        public LevelScrollModel _levelScrollModel { private get; set; }

        #endregion


        #region Methods

        protected override void OnPostConstruct()
        {
            _levelBottomSensorEngine.BouncerTriggerSignal.AddListener(HandleBouncerReachedLevelBottom);
            _levelBottomSensorEngine.StringBouncerTriggerSignal.AddListener(HandleStringBouncerReachedLevelBottom);
            _levelBottomSensorEngine.StringBouncerConnectionTriggerSignal.AddListener(HandleStringBouncerConnectionReachedLevelBottom);
            _bouncersEngine.OnReactiveBouncerActivate.AddListener(HandleReactiveBouncerActivate);
        }


        protected override void OnDeconstruct()
        {
            _levelBottomSensorEngine.BouncerTriggerSignal.RemoveListener(HandleBouncerReachedLevelBottom);
            _levelBottomSensorEngine.StringBouncerTriggerSignal.RemoveListener(HandleStringBouncerReachedLevelBottom);
            _levelBottomSensorEngine.StringBouncerConnectionTriggerSignal.RemoveListener(HandleStringBouncerConnectionReachedLevelBottom);
            _bouncersEngine.OnReactiveBouncerActivate.RemoveListener(HandleReactiveBouncerActivate);
        }


        private void HandleBouncerReachedLevelBottom(BouncerData bouncerData)
        {
            _bouncersEngine.DestroyBouncer(bouncerData);
        }


        private void HandleStringBouncerReachedLevelBottom(StringBouncerData stringBouncerData)
        {
            RemoveStringBouncer(stringBouncerData);
        }


        private void HandleStringBouncerConnectionReachedLevelBottom(StringBouncerConnectionData data)
        {
            // Destroys the link's view, unlinks it from both pins, then destroys any pin whose
            // adjacency becomes empty. For a chain A–B–C, losing A–B destroys A but keeps B, which
            // still neighbours C.
            _bouncersEngine.DestroyStringBouncerConnection(data);
            data.node1.connections.Remove(data);
            data.node2.connections.Remove(data);
            RemoveAdjacentNodeFromNode(data.node1, data.node2);
            RemoveAdjacentNodeFromNode(data.node2, data.node1);
        }


        private void RemoveStringBouncer(StringBouncerData stringBouncerData)
        {
            // Takes the last connection each pass. The pin is node1 or node2 of it, so removing
            // the link from both pins shrinks this list and ends the loop. The pin itself is
            // destroyed through RemoveAdjacentNodeFromNode once its last neighbour is removed,
            // along with any neighbour left isolated. A pin with no connections is left as is.
            while (stringBouncerData.connections.Count > 0)
            {
                var connectionDataToRemove = stringBouncerData.connections[stringBouncerData.connections.Count - 1];
                RemoveAdjacentNodeFromNode(connectionDataToRemove.node1, connectionDataToRemove.node2);
                RemoveAdjacentNodeFromNode(connectionDataToRemove.node2, connectionDataToRemove.node1);
                connectionDataToRemove.node1.connections.Remove(connectionDataToRemove);
                connectionDataToRemove.node2.connections.Remove(connectionDataToRemove);
                _bouncersEngine.DestroyStringBouncerConnection(connectionDataToRemove);
            }
        }


        private void RemoveAdjacentNodeFromNode(StringBouncerData currentNode, StringBouncerData adjacentNode)
        {
            currentNode.adjacentBouncers.Remove(adjacentNode);
            // If it isn't connected to anything anymore, we no longer need it
            if (currentNode.adjacentBouncers.Count == 0)
            {
                _bouncersEngine.DestroyStringBouncer(currentNode);
            }
        }


        private void HandleReactiveBouncerActivate(BouncerData reactiveBouncerData)
        {
            // The culling check can remove the bouncer from the engine's culled list as a side
            // effect, so it changes state as well as answering.
            if (!_bouncersEngine.IsReactiveBouncerCulled(reactiveBouncerData, _levelScrollModel.currentCullingTopY))
            {
                _gameplayNoAllocCommands.PulseWaveFromReactiveBouncerCommand.Execute(reactiveBouncerData);
            }
        }

        #endregion
    }
}
