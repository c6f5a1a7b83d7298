/*
 * Runs the fireball boost. When its routine starts, it shows the fireball cannon, forwards drag,
 * tap and per-frame updates to it, and listens to cannon and projectile signals. HandleEnd hides
 * the cannon and removes all of those listeners if the routine had started. When the cannon
 * requests a shot, the state activates and counts the boost, launches the projectile and stops
 * forwarding input. Grid nodes and lifting balloons touched in flight are destroyed one at a time.
 * On explosion, the grid nodes in a 3.5-unit circle around the explosion point are exploded and
 * Complete is called.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.gameplay.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class FireballBoostState : BaseBoostState
    {
        /// <summary>
        /// Radius of the circular area passed to FindGridNodesInArea, in the same units as the
        /// explosion position.
        /// </summary>
        private const float EXPLOSION_RADIUS = 3.5f;

        /// <summary>
        /// Set once the shot is fired and never reset in this class. Drag and tap are ignored from
        /// then on, while HandleUpdate keeps forwarding frame updates to the cannon.
        /// </summary>
        private bool _isFireballShot;

        [Inject] public FireObjectiveModel _fireObjectiveModel { private get; set; }
        [Inject] public IFireballCannonEngine _fireballCannonEngine { private get; set; }
        [Inject] public IFireballProjectileEngine _fireballProjectileEngine { private get; set; }
        [Inject] public IGameplayInputEngine _gameplayInputEngine { private get; set; }
        [Inject] public IUpdateEngine _updateEngine { private get; set; }
        [Inject] public IGridNodeEngine _gridNodeEngine { private get; set; }
        [Inject] public ICameraShakeEngine _cameraShakeEngine { private get; set; }

        protected override BoostType BoostType
        {
            get { return BoostType.Fireball; }
        }

        protected override void HandleBoostRoutineStart()
        {
            base.HandleBoostRoutineStart();

            ActivateFireballCannon();

            // Each listener added here and in ActivateFireballCannon is removed in HandleEnd, but
            // only when IsBoostRoutineStarted is true.
            _fireballCannonEngine.RequestShootFireball.AddListener(HandleShootFireball);
            _fireballProjectileEngine.FireballIsExploding.AddListener(HandleFireballIsExploding);
            _fireballProjectileEngine.FireballTouchedGridNode.AddListener(HandleFireballTouchedGridNode);
            _fireballProjectileEngine.FireballTouchedLiftingBalloon.AddListener(HandleFireballTouchedLiftingBalloon);
        }

        protected override void HandleEnd(State nextState)
        {
            base.HandleEnd(nextState);

            if (IsBoostRoutineStarted)
            {
                // ResetCannon hides the cannon and drops the input and update listeners added by
                // ActivateFireballCannon.
                ResetCannon();

                _fireballCannonEngine.RequestShootFireball.RemoveListener(HandleShootFireball);
                _fireballProjectileEngine.FireballIsExploding.RemoveListener(HandleFireballIsExploding);
                _fireballProjectileEngine.FireballTouchedGridNode.RemoveListener(HandleFireballTouchedGridNode);
                _fireballProjectileEngine.FireballTouchedLiftingBalloon.RemoveListener(HandleFireballTouchedLiftingBalloon);
            }
        }

        private void ActivateFireballCannon()
        {
            _fireballCannonEngine.Show();
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.FIREBALL_BOOST_ACTIVATION);

            _gameplayInputEngine.DragSignal.AddListener(HandleDrag);
            _gameplayInputEngine.TapSignal.AddListener(HandleTap);
            _updateEngine.UpdateSignal.AddListener(HandleUpdate);
        }

        private void ResetCannon()
        {
            _fireballCannonEngine.Hide();

            _gameplayInputEngine.DragSignal.RemoveListener(HandleDrag);
            _gameplayInputEngine.TapSignal.RemoveListener(HandleTap);
            _updateEngine.UpdateSignal.RemoveListener(HandleUpdate);
        }

        private void HandleDrag(Vector2 position, GameplayInputEngine.DragInputState state)
        {
            if (!_isFireballShot)
            {
                _fireballCannonEngine.HandleDragInput(position, state);
            }
        }

        private void HandleTap(Vector2 position)
        {
            if (!_isFireballShot)
            {
                _fireballCannonEngine.HandleTapInput(position);
            }
        }

        private void HandleUpdate(float dt)
        {
            _fireballCannonEngine.HandleUpdate(dt);
        }

        private void HandleShootFireball(FireballCannonEngine.ShootFireballVO shootFireballVO)
        {
            _fireObjectiveModel.isFireballOnFire = false;
            Activate();
            // The boost counts as used at the moment it is fired, whatever the projectile later
            // hits.
            CountBoostAsUsed();

            _fireballCannonEngine.Shoot();

            // The shake uses a fixed value of 7, because the number of nodes the projectile will
            // hit is not known yet.
            _cameraShakeEngine.ShakeWithGridNodesExploded(7);

            _fireballProjectileEngine.LaunchFireball(shootFireballVO.startPosition, shootFireballVO.angle);
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.FIREBALL_BOOST_SHOT);
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.FIREBALL_BOOST_BURN_LOOP);
            _gameplayNoAllocCommands.UnlockFireballAchievementCommand.Execute();

            // Once this flag is set, input stops reaching the cannon, so a second shot cannot be
            // aimed in the same boost.
            _isFireballShot = true;
        }

        private void HandleFireballIsExploding(Vector2 position)
        {
            List<GridNodeData> foundGrabbedNodes =
                _gridNodeEngine.FindGridNodesInArea(
                    new CircularAreaVO {center = position, radius = EXPLOSION_RADIUS}, true);
            _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
                new ExplodeGridNodesEffectData(foundGrabbedNodes, GridNodesExplosionReason.Boost));

            // Stops the burn loop started at the shot, so that loop plays only while the fireball
            // is in flight.
            _gameplayNoAllocCommands.StopSoundCommand.Execute(Sounds.Gameplay.FIREBALL_BOOST_BURN_LOOP);
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.FIREBALL_BOOST_EXPLOSION);

            // Only the explosion signal completes this state. If the projectile never reports
            // exploding, the boost does not complete here.
            Complete();
        }

        private void HandleFireballTouchedGridNode(GridNodeData gridNodeData)
        {
            // The single touched node is wrapped in a new list so the same explode command used
            // for the area blast handles contact hits, also with reason Boost.
            List<GridNodeData> nodeList = new List<GridNodeData> {gridNodeData};

            _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
                new ExplodeGridNodesEffectData(nodeList, GridNodesExplosionReason.Boost));
        }

        private void HandleFireballTouchedLiftingBalloon(LiftingBalloonData liftingBalloon)
        {
            _gameplayNoAllocCommands.DestroyLiftingBalloonCommand.Execute(liftingBalloon);
        }
    }
}
