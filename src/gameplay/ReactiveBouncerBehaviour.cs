/*
 * A bouncer that reports a hit through the bouncers engine and then rests for five seconds. A
 * collision counts only when both objects are active, the bouncer is ready and the other body
 * moves fast enough. While it rests, the sprite shows the activated image, a pulse wave plays once
 * and the sleeping particles fade in. After that the bouncer becomes ready again.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class ReactiveBouncerBehaviour : BouncerBehaviour
    {
        public const float REACTIVE_BOUNCER_PULSE_RADIUS_COEFFICIENT = 2;
        /// <summary>
        /// The other rigidbody's speed must be above 0.2 for a hit to count; slower contacts are
        /// ignored.
        /// </summary>
        private const float REACTION_THRESHOLD = 0.2f;

        public CircleCollider2D circleCollider;
        public Sprite bouncerReady;
        public Sprite bouncerActivated;
        public SpriteRenderer pulseWaveRenderer;
        public ParticleSystem sleepingParticleSystem;

        /// <summary>
        /// Must be set through SetBouncersEngine before any qualifying collision, because the hit
        /// is dispatched through it.
        /// </summary>
        private BouncersEngine _bouncersEngine;
        /// <summary>
        /// Starts true and is false while the pulse routine runs, so new hits are ignored during
        /// the five-second rest.
        /// </summary>
        private bool _isReady = true;

        private void OnCollisionEnter2D(Collision2D collision)
        {
            var gameObject2 = collision.gameObject;

            if (this.gameObject.activeSelf && gameObject2.activeSelf && this._isReady)
            {
                if (collision.rigidbody.velocity.magnitude > REACTION_THRESHOLD)
                {
                    _bouncersEngine.OnReactiveBouncerActivate.Dispatch(this.data);
                }
            }
        }

        public void SetBouncersEngine(BouncersEngine bouncersEngine)
        {
            _bouncersEngine = bouncersEngine;
        }

        public Coroutine StartPulseAnimation()
        {
            return StartCoroutine(PulseRoutine());
        }

        /// <summary>
        /// Clears the particles, then lerps their start colour from clear to white over five
        /// seconds. At 2.5 seconds the ratio is 0.5, giving half-transparent white. The bouncer
        /// becomes ready again only after the loop ends.
        /// </summary>
        IEnumerator PulseRoutine()
        {
            _isReady = false;
            spriteRenderer.sprite = bouncerActivated;

            ActivatePulseWaveAnimation();

            sleepingParticleSystem.Clear();

            var duration = 0f;
            
            while (duration < 5f)
            {
                sleepingParticleSystem.startColor = Color.Lerp(Color.clear, Color.white, duration / 5f);
                duration += Time.deltaTime;
                yield return null;
            }
            
            ReadyReactiveBouncer();
        }

        private void ReadyReactiveBouncer()
        {
            _isReady = true;
            spriteRenderer.sprite = bouncerReady;
        }

        /// <summary>
        /// Scales the wave to twice its size and fades it out over 0.3 seconds. On completion it
        /// restores scale, colour and hidden state so that the next pulse starts from the same
        /// look.
        /// </summary>
        private void ActivatePulseWaveAnimation()
        {
            pulseWaveRenderer.gameObject.SetActive(true);

            var sequence = DOTween.Sequence();
            sequence.Insert(0f, pulseWaveRenderer.transform.DOScale(Vector3.one * 2, 0.3f).SetEase(Ease.OutSine));
            sequence.Insert(0f, pulseWaveRenderer.DOFade(0, 0.3f).SetEase(Ease.OutSine));
            sequence.OnComplete(() =>
            {
                pulseWaveRenderer.transform.localScale = Vector3.one;
                pulseWaveRenderer.color = Color.white;
                pulseWaveRenderer.gameObject.SetActive(false);
            });

        }
    }
}
