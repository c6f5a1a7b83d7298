/*
 * Runs one fireball from launch to explosion as a coroutine. It enables both colliders, applies an
 * impulse along the launch angle, and for FLY_TIME seconds turns the visuals to follow the
 * velocity. It then stops speed maintenance, raises the explosion signal, disables the colliders,
 * stops the ball and trail effects and plays the explosion. The coroutine returned by Launch ends
 * only after all three particle systems have finished, so a caller can wait on it before reusing
 * the object.
 */
using System.Collections;
using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
    public class FireballBehaviour : MonoBehaviour
    {
        private const float FLY_TIME = 3f;

        public readonly Signal<FireballBehaviour> fireballExplosionSignal = new Signal<FireballBehaviour>();
        
        public ParticleSystem ballParticleSystem;
        public ParticleSystem trailParticleSystem;
        public ParticleSystem explosionParticleSystem;
        public Transform ballRotationContainer;
        
        public Rigidbody2D rigidBody2d;
        public CircleCollider2D phyiscsCollider2d;
        public CircleCollider2D triggerCollider2d;
        public ColliderEventsReporter colliderEventsReporter;
        public MaintainSpeedBehaviour maintainSpeedBehaviour;

        public Coroutine Launch(float angle)
        {
            return StartCoroutine(FireballRoutine(angle));
        }
        
        private IEnumerator FireballRoutine(float angle)
        {
            phyiscsCollider2d.enabled = true;
            triggerCollider2d.enabled = true;
            maintainSpeedBehaviour.Invalidate();

            // Angle 0 gives (0, 1), straight up, and positive angles turn counter-clockwise: 90
            // gives (-1, 0). This is the same direction as the up axis of a transform rotated by
            // the angle about Z.
            var direction = new Vector2(-Mathf.Sin(angle*Mathf.Deg2Rad), Mathf.Cos(angle*Mathf.Deg2Rad));
            rigidBody2d.AddForce(350f*direction, ForceMode2D.Impulse);
            bool isFlying = true;
            float time = 0;

            ballParticleSystem.Play();
            trailParticleSystem.Play();
            
            while (isFlying)
            {
                //  Update trail paricle rotation
                var v1 = Vector2.right;
                var v2 = rigidBody2d.velocity.normalized;

                var angle1 = Mathf.Atan2(v2.y, v2.x);
                var angle2 = Mathf.Atan2(v1.y, v1.x);

                angle1 *= Mathf.Rad2Deg;
                angle2 *= Mathf.Rad2Deg;

                // This is the heading negated and wrapped to -180..180: flying straight up (90)
                // gives -90, which is converted to radians for the trail's start rotation.
                var deltaAngle = Mathf.DeltaAngle(angle1, angle2);

                trailParticleSystem.startRotation = deltaAngle * Mathf.Deg2Rad;
                ballRotationContainer.right = v2;
                
                // The root is held unrotated every frame, so only ballRotationContainer turns with
                // the flight direction.
                transform.rotation = Quaternion.identity;
                
                // Time.deltaTime is scaled time, so the flight ends after 3 seconds of game time
                // whatever the ball hits.
                time += Time.deltaTime;
                if (time >= FLY_TIME)
                {
                    isFlying = false;
                }
                yield return true;
            }
            maintainSpeedBehaviour.Stop();
            // The signal fires while the colliders are still enabled and the ball is at its final
            // position.
            fireballExplosionSignal.Dispatch(this);
            phyiscsCollider2d.enabled = false;
            triggerCollider2d.enabled = false;
            ballParticleSystem.Stop();
            trailParticleSystem.Stop();


            explosionParticleSystem.Play();
            
            // The waits run one after another, so the routine finishes when the last of the three
            // systems is done.
            yield return new WaitForParticleSystem(ballParticleSystem);
            yield return new WaitForParticleSystem(trailParticleSystem);
            yield return new WaitForParticleSystem(explosionParticleSystem);
        }
    }
}
