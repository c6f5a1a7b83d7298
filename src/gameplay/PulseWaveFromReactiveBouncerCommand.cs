/*
 * Applies a reactive bouncer's pulse. It starts the bouncer's pulse animation, then pushes every
 * grid node found within twice the bouncer's collider radius straight away from the bouncer's
 * centre with a fixed force. In balloon objectives it also passes the same area and an outward
 * force to the balloon engine.
 */
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.foundation;


namespace alsanor.spiritbubbles.gameplay
{
    public class PulseWaveFromReactiveBouncerCommand : BaseNoAllocCommand
    {
        #region Constants

        private const float PULSE_POWER = 85.0f;

        #endregion


        #region Injects

        [Inject]
        public IGridNodeEngine _gridNodeEngine { private get; set; }

        [Inject]
        public ObjectivesModel _objectivesModel { private get; set; }

        [Inject]
        public IObjectiveBalloonEngine _objectiveBalloonEngine { private get; set; }

        [Inject]
        public IBouncersEngine _bouncersEngine { private get; set; }

        #endregion


        #region Methods

        public void Execute(BouncerData reactiveBouncerData)
        {
            _bouncersEngine.StartReactiveBouncerPulseAnimation(reactiveBouncerData);

            var bouncerPosition = _bouncersEngine.GetBouncerPosition(reactiveBouncerData);
            // The search radius is double the collider radius, so a radius of 0.5 covers nodes
            // within 1.0 of the centre.
            var radius = _bouncersEngine.GetRadiusOfReactiveBouncer(reactiveBouncerData) * 2;
            var area = new CircularAreaVO { center = (Vector2)bouncerPosition, radius = radius };
            var gridNodes = _gridNodeEngine.FindGridNodesInArea(area, false);
            for (var i = 0; i < gridNodes.Count; i++)
            {
                var gridNode = gridNodes[i];
                var gridNodePosition = _gridNodeEngine.GetGridNodePosition(gridNode);
                // The direction is normalized, so each node gets magnitude 85 whatever its
                // distance. A node exactly at the centre normalizes to zero and gets no push.
                _gridNodeEngine.ApplyForceToGridNode(gridNodes[i], (Vector2)((gridNodePosition - bouncerPosition).normalized * PULSE_POWER));
            }
            if (_objectivesModel.objectiveType == ObjectiveType.Balloon)
            {
                _objectiveBalloonEngine.ApplyForceToObjectiveBalloonInArea(area, (Vector2)((_objectiveBalloonEngine.GetBalloonPosition() - bouncerPosition).normalized * PULSE_POWER));
            }
        }

        #endregion
    }
}
