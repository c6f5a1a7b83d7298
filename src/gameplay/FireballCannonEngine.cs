/*
 * Turns drag and tap input into cannon aiming, character ducking and fireball shot requests. Input
 * goes through CannonInputHelper, and its result drives HandleInputResult. Aiming rotates the
 * cannon body, draws the predicted path and records angles in a FlickRejector, so a shot on
 * release can use the rejector's angle instead of the raw one. A shot snaps the body to the angle,
 * starts turning it back, shows the path briefly and dispatches RequestShootFireball. Show, Shoot
 * and Hide move the cannon container up or down and start or stop the fire effect.
 */
using DG.Tweening;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class FireballCannonEngine : BaseEngine, IFireballCannonEngine
    {
        /// <summary>
        /// Payload of RequestShootFireball: the cannon body's world position at firing and the
        /// angle in degrees about Z.
        /// </summary>
        public struct ShootFireballVO
        {
            public Vector3 startPosition;
            public float angle;
        }
        
        private const float LOADING_TIME = 0.3f;

        public Transform inputAnchor;
        public Transform aimingLineAnchor;
        public Camera gameCamera;
        public Transform cannonBody;
        public Transform cannonContainer;
        
        public CannonCharacter cannonCharacter;
        public CompanionCharacter companionCharacter;
        
        public AimingLineBehaviour aimingLine;
        public BubbleBehaviour bubblePrefabForGettingRadius;
        public ParticleSystem fireParticleSystem;
        public ParticleSystem shotParticleSystem;

        private readonly Color AIMING_LINE_COLOR = new Color(1, 0.5f, 0);
        
        private CannonInputHelper _cannonInputHelper;
        private FireballAimingLineBuilder _aimingLineBuilder;
        private Vector2 _lastDragPosition;
        private bool _isAiming;
        private FlickRejector _flickRejector;

        /// <summary>
        /// The signal and the rejector are created at construction, so they exist before Awake
        /// runs.
        /// </summary>
        public FireballCannonEngine()
        {
            RequestShootFireball = new Signal<ShootFireballVO>();
            _flickRejector = new FlickRejector();
        }
        
        public void Show()
        {
            fireParticleSystem.Play();
            // DOKill stops any move still running, so the new tween does not fight an older one;
            // Shoot and Hide do the same.
            cannonContainer.DOKill();
            cannonContainer.DOLocalMoveY(0, LOADING_TIME);
        }

        public void Shoot()
        {
            shotParticleSystem.Play();
            fireParticleSystem.Stop();
            cannonContainer.DOKill();
            // After a shot the container drops to -10 over 2 seconds, more slowly than Hide does.
            cannonContainer.DOLocalMoveY(-10, 2.0f);
        }

        public void Hide()
        {
            fireParticleSystem.Stop();
            cannonContainer.DOKill();
            cannonContainer.DOLocalMoveY(-10, LOADING_TIME);
        }
        
        public void HandleDragInput(Vector2 position, GameplayInputEngine.DragInputState state)
        {
            var result = _cannonInputHelper.HandleDrag(position, state);
            HandleInputResult(result);
            _lastDragPosition = position;
        }

        public void HandleTapInput(Vector2 position)
        {
            CannonInputResult result = _cannonInputHelper.HandleTap(position);
            HandleInputResult(result);
        }

        public void HandleUpdate(float dt)
        {
            // While aiming, the last drag position is fed in again each frame as InProgress, so
            // the aim and the line keep updating even when the finger does not move.
            if (_isAiming)
            {
                HandleDragInput(_lastDragPosition, GameplayInputEngine.DragInputState.InProgress);
            }
        }

        public Signal<ShootFireballVO> RequestShootFireball { get; private set; }

        private void Awake()
        {
            _cannonInputHelper = new CannonInputHelper(inputAnchor, gameCamera, null);
            _aimingLineBuilder = new FireballAimingLineBuilder();
            
            // A zero-length tween puts the cannon in its hidden position at once, until Show
            // raises it.
            cannonContainer.DOLocalMoveY(-10, 0);
        }

        private void HandleInputResult(CannonInputResult result)
        {
            switch (result.type)
            {
                case CannonInputResultType.Aim:
                    cannonBody.transform.DOComplete();
                    cannonBody.transform.rotation = Quaternion.Euler(0, 0, result.angle);
                    ShowAimingLine(result.angle, false);
                    // Ducking has hysteresis: the character starts ducking above 45 or below -70
                    // degrees and, once ducking, keeps ducking until the angle is back inside 35
                    // and -60. At 40 degrees it ducks only if it was already ducking.
                    cannonCharacter.IsDucking = result.angle > (!cannonCharacter.IsDucking ? 45 : 35) || 
                                                result.angle < (!cannonCharacter.IsDucking ? -70 : -60);
                    // The companion uses the mirrored limits 70/-45 and 60/-35; which pair applies
                    // depends on the cannon character's state as set on the line above.
                    companionCharacter.IsDucking = result.angle > (!cannonCharacter.IsDucking ? 70 : 60) || 
                                                   result.angle < (!cannonCharacter.IsDucking ? -45 : -35);
                    
                    _flickRejector.Record(result.angle, Time.time);
                    break;
                case CannonInputResultType.PauseAiming:
                    aimingLine.Hide();
                    break;
                case CannonInputResultType.StopAiming:
                    RotateBack();
                    aimingLine.Hide();
                    break;
                // A combined aim-and-shoot fires at the raw angle without asking the rejector.
                case CannonInputResultType.AimAndShoot:
                    Shoot(result.angle, true, false);
                    break;
                case CannonInputResultType.Shoot:
                    // The release angle is recorded as well, then the angle returned by the
                    // rejector is fired instead of the raw one.
                    _flickRejector.Record(result.angle, Time.time);
                    float noFlickAngle = _flickRejector.GetNoFlickAngle();
                    Shoot(noFlickAngle, true, false);
                    break;
            }

            // Every result other than Aim clears the recorded angles, so each aiming gesture
            // starts fresh; _isAiming then controls the replay in HandleUpdate.
            if (result.type != CannonInputResultType.Aim)
            {
                _flickRejector.Reset();
            }
            _isAiming = result.type == CannonInputResultType.Aim;
        }

        private void RotateBack()
        {
            cannonCharacter.IsDucking = false;
            companionCharacter.IsDucking = false;
            cannonBody.transform.DOKill();
            cannonBody.transform.DORotate(new Vector3(0,0,0), LOADING_TIME);
        }
        
        private void ShowAimingLine(float angle, bool isHidingAfterShow)
        {
            var aimPositions = _aimingLineBuilder.GetTrajectory(aimingLineAnchor.position, angle);

            if (isHidingAfterShow)
            {
                aimingLine.ShowAndHide(aimPositions, new Color(1, 0.5f, 0));
            }
            else
            {
                aimingLine.Show(aimPositions, AIMING_LINE_COLOR);
            }
        }
        
        private void Shoot(float angle, bool isShowingAimingLine, bool isFireworkBubble)
        {
            // Any rotation tween still running is completed first, so the snap to the shot angle
            // is not overwritten; RotateBack then tweens back to zero over LOADING_TIME.
            cannonBody.transform.DOComplete();
            cannonBody.transform.rotation = Quaternion.Euler(0, 0, angle);
            RotateBack();
            
            if (isShowingAimingLine)
            {
                ShowAimingLine(angle, true);
            }
            else
            {
                aimingLine.Hide();
            }

            RequestShootFireball.Dispatch(new ShootFireballVO
            {
                startPosition = cannonBody.transform.position,
                angle = angle
            });
        }
    }
}
