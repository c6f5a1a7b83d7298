/*
 * Drives the on-screen bomb rush button. Show and Hide slide its container to local y 0 or -10
 * over 0.3 s, and Show also replays a reusable wobble sequence and starts the arrows. The bound UI
 * button raises RequestActivationSignal. PlayActivationAnimation stops the arrows and runs two
 * seconds of random steam bursts alongside a roughly three-second tween that presses the button,
 * spins the rays, shakes the box and drops the container, while both characters duck. Every frame,
 * Update sets each light's glow alpha from its rays' rotation, or to 0 while the rays are
 * inactive.
 */
using System.Collections;
using Alsanor.Signals;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using alsanor.spiritbubbles.foundation;


namespace alsanor.spiritbubbles.gameplay
{
	public class BombRushButtonEngine : BaseEngine, IBombRushButtonEngine
	{
        #region Fields

        public Transform container;
        public Transform buttonBox;
        public Transform button;
        public Transform box;
        public Transform ring;
        public Transform leftLight;
        public Transform rightLight;
        public Transform leftRays;
        public Transform rightRays;
        public SpriteRenderer leftLightOn;
        public SpriteRenderer rightLightOn;

        public Transform steamContainer;
        public ParticleSystem steamParticleSystem;
        public ParticleSystem fogParticleSystem;

        public CannonCharacter cannonCharacter;
        public CompanionCharacter companionCharacter;
        public BombRushButtonArrowsBehaviour arrowsBehaviour;

        public Button inputButton;

        /// <summary>
        /// Built once in Awake with auto-kill off so Show can replay it; SetUpdate(true) runs it on
        /// unscaled time.
        /// </summary>
        private Sequence _showSequence;

        /// <summary>
        /// Only the alpha is changed each frame, so the glow stays white.
        /// </summary>
        private Color _leftLightColor = Color.white;
        private Color _rightLightColor = Color.white;

        #endregion


        #region Signals

        public ButtonSignal RequestActivationSignal { get; private set; }

        #endregion


        #region Methods

        public BombRushButtonEngine()
        {
            // Created in the constructor so the signal already exists when Awake binds it to the
            // button.
            RequestActivationSignal = new ButtonSignal();
        }


        public void Show()
        {
            arrowsBehaviour.StartAnimation();

            // Complete then Restart, so a Show during a running wobble starts it over from the
            // beginning instead of continuing it.
            _showSequence.Complete();
            _showSequence.Restart();

            // Kills any tween targeting the container, such as a Hide slide or the activation
            // drop, so two moves never run at once.
            container.DOKill();
            container.DOLocalMoveY(0.0f, 0.3f);
        }


        public void Hide()
        {
            arrowsBehaviour.StopAnimation();

            container.DOKill();
            container.DOLocalMoveY(-10.0f, 0.3f);
        }


        /// <summary>
        /// Steam runs on its own coroutine. Only the activation coroutine is returned, so a caller
        /// yielding on it waits for the three-second tween and the character reset, not for the
        /// steam.
        /// </summary>
        public Coroutine PlayActivationAnimation()
        {
            arrowsBehaviour.StopAnimation();

            StartCoroutine(SteamAnimationRoutine());
            return StartCoroutine(ActivationAnimationRoutine());
        }

        #endregion


        #region Unity methods

        private void Awake()
        {
            // A zero-duration move places the container at the hidden y of -10 before the first
            // Show.
            container.DOLocalMoveY(-10.0f, 0.0f);

            leftRays.gameObject.SetActive(false);
            rightRays.gameObject.SetActive(false);

            CreateShowAnimation();

            RequestActivationSignal.BindToButton(inputButton);
        }


        private void CreateShowAnimation()
        {
            // All five punches start at 0.2 s; the longest lasts 0.5 s, so one play takes 0.7 s.
            // It stays paused until Show restarts it.
            _showSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true).Pause()
                .Insert(0.2f, box.DOPunchRotation(new Vector3(0.0f, 0.0f, 3.0f), 0.3f, 10, 1.0f))
                .Insert(0.2f, button.DOPunchPosition(new Vector3(0.0f, 0.1f), 0.3f, 10, 1.0f))
                .Insert(0.2f, ring.DOPunchPosition(new Vector3(0.0f, -0.1f), 0.3f, 10, 1.0f))
                .Insert(0.2f, leftLight.DOPunchRotation(new Vector3(0.0f, 0.0f, 20.0f), 0.5f, 10, 1.0f))
                .Insert(0.2f, rightLight.DOPunchRotation(new Vector3(0.0f, 0.0f, 10.0f), 0.4f, 10, 1.0f));
        }


        private IEnumerator ActivationAnimationRoutine()
        {
            cannonCharacter.IsDucking = true;
            companionCharacter.IsDucking = true;

            leftRays.gameObject.SetActive(true);
            rightRays.gameObject.SetActive(true);

            // The button sinks 0.3 relative over 0.5 s and the rays spin 1000 degrees about x over
            // 3 s. The box shakes from 0.2 s and the lights punch from 0.3 to 0.4 s. At 2.0 s the
            // container eases down to y -5 over 1 s, so the wait lasts about 3 s.
            yield return DOTween.Sequence().SetUpdate(true)
                .Insert(0.0f, button.DOLocalMoveY(-0.3f, 0.5f).SetRelative())
                .Insert(0.0f, leftRays.DOLocalRotate(new Vector3(1000.0f, 0.0f, 0.0f), 3.0f, RotateMode.FastBeyond360).SetEase(Ease.Linear))
                .Insert(0.0f, rightRays.DOLocalRotate(new Vector3(1000.0f, 0.0f, 0.0f), 3.0f, RotateMode.FastBeyond360).SetEase(Ease.Linear))
                .Insert(0.2f, buttonBox.DOShakeRotation(2.0f, new Vector3(0.0f, 0.0f, 5.0f), 10, 90.0f))
                .Insert(0.3f, leftLight.DOPunchPosition(new Vector3(-0.5f, 0.0f), 1.5f, 5, 1.0f))
                .Insert(0.3f, rightLight.DOPunchPosition(new Vector3(0.5f, 0.0f), 1.5f, 5, 1.0f))
                .Insert(0.4f, leftLight.DOPunchRotation(new Vector3(0.0f, 0.0f, 15.0f), 1.5f, 10, 1.0f))
                .Insert(0.4f, rightLight.DOPunchRotation(new Vector3(0.0f, 0.0f, 15.0f), 1.5f, 10, 1.0f))
                .Insert(2.0f, container.DOLocalMoveY(-5.0f, 1.0f).SetEase(Ease.InSine))
                .WaitForCompletion();

            // With the rays inactive, Update drops both glow alphas to 0.
            leftRays.gameObject.SetActive(false);
            rightRays.gameObject.SetActive(false);

            cannonCharacter.IsDucking = false;
            companionCharacter.IsDucking = false;
        }


        private IEnumerator SteamAnimationRoutine()
        {
            fogParticleSystem.Play();

            // Alternates bursts of 0.1 to 0.2 s, each with a random rotation within 120 degrees
            // either way and a random scale, with idle gaps of up to 0.2 s. Min clamps the last
            // step so the time spent waiting never exceeds 2 s.
            var durationLeft = 2.0f;
            while (durationLeft > 0.0f)
            {
                steamContainer.rotation = Quaternion.Euler(0.0f, 0.0f, Random.Range(-120.0f, 120.0f));
                steamContainer.localScale = Vector3.one * Random.Range(1.5f, 0.5f);

                var burstTime = Mathf.Min(durationLeft, Random.Range(0.1f, 0.2f));
                steamParticleSystem.Play(true);
                yield return new WaitForSeconds(burstTime);
                steamParticleSystem.Stop(true);
                durationLeft -= burstTime;

                var idleTime = Mathf.Min(durationLeft, Random.Range(0.0f, 0.2f));
                yield return new WaitForSeconds(idleTime);
                durationLeft -= idleTime;
            }

            fogParticleSystem.Stop();
        }


        private void Update()
        {
            // 90 minus (x angle mod 180), over 90: alpha is 1 at 90 degrees and 0 at 0 or 180,
            // e.g. 45 degrees gives 1 - 45/90 = 0.5.
            _leftLightColor.a = leftRays.gameObject.activeSelf ?
                                1 - Mathf.Abs(90.0f - leftRays.transform.rotation.eulerAngles.x % 180.0f) / 90.0f :
                                0;

            _rightLightColor.a = rightRays.gameObject.activeSelf ?
                                 1 - Mathf.Abs(90.0f - rightRays.transform.rotation.eulerAngles.x % 180.0f) / 90.0f :
                                 0;

            leftLightOn.color = _leftLightColor;
            rightLightOn.color = _rightLightColor;
        }

        #endregion
    }
}
