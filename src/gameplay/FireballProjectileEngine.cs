/*
 * Launches fireball projectiles and reports what they hit through three signals. Each launch runs
 * its own coroutine. It takes a fireball from the pool, subscribes to its trigger and explosion
 * signals, and stops it colliding with the grid node and hinge colliders present at launch. It
 * waits for the flight to finish, then unsubscribes and returns the fireball to the pool. Trigger
 * hits on grid-connectable objects or lifting balloons are turned into their data objects and
 * dispatched.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
	public class FireballProjectileEngine : BaseEngine, IFireballProjectileEngine
	{
		public FireballBehaviourPool fireballBehaviourPool;

		/// <summary>
		/// Signals are created once per engine, so listeners can subscribe before any fireball is
		/// launched.
		/// </summary>
		public FireballProjectileEngine()
		{
			FireballIsExploding = new Signal<Vector2>();
			FireballTouchedGridNode = new Signal<GridNodeData>();
			FireballTouchedLiftingBalloon = new Signal<LiftingBalloonData>();
		}

		public void LaunchFireball(Vector2 startPosition, float angle)
		{
			StartCoroutine(FireballRoutine(startPosition, angle));
		}

		public Signal<Vector2> FireballIsExploding { get; private set; }
		public Signal<GridNodeData> FireballTouchedGridNode { get; private set; }
		public Signal<LiftingBalloonData> FireballTouchedLiftingBalloon { get; private set; }

		private IEnumerator FireballRoutine(Vector2 startPosition, float angle)
		{
			FireballBehaviour fireballBehaviour = fireballBehaviourPool.Spawn(transform);
			fireballBehaviour.colliderEventsReporter.triggerEnterSignal.AddListener(HandleFireballTriggerEnter);
			fireballBehaviour.fireballExplosionSignal.AddListener(HandleFireballExplosion);

			// Only active objects found at launch are covered; nodes and hinges created during the
			// flight are not excluded.
			GridNodeBehaviour[] allGridNodes = FindObjectsOfType<GridNodeBehaviour>();
			foreach(GridNodeBehaviour gridNodeBehaviour in allGridNodes)
			{
				Physics2D.IgnoreCollision(fireballBehaviour.GetComponent<Collider2D>(), gridNodeBehaviour.GetComponent<Collider2D>(), true);
			}

			HingeBehaviour[] allHinges = FindObjectsOfType<HingeBehaviour>();
			foreach(HingeBehaviour hingeBehaviour in allHinges)
			{
				Physics2D.IgnoreCollision(fireballBehaviour.GetComponent<Collider2D>(), hingeBehaviour.GetComponent<Collider2D>(), true);
			}

			fireballBehaviour.transform.position = startPosition;

			yield return fireballBehaviour.Launch(angle);

			// Unsubscribing before the pooled fireball is returned keeps a reused instance from
			// calling these handlers twice on its next launch.
			fireballBehaviour.colliderEventsReporter.triggerEnterSignal.RemoveListener(HandleFireballTriggerEnter);
			fireballBehaviour.fireballExplosionSignal.RemoveListener(HandleFireballExplosion);
			fireballBehaviourPool.Despawn(fireballBehaviour);
		}

		private void HandleFireballTriggerEnter(Collider2D collider2d)
		{
			GameObject fireballGo = collider2d.gameObject;
			// Hits on inactive objects are ignored.
			if(fireballGo.activeSelf)
			{
				if(TagsHelper.IsConnectableToGrid(fireballGo.tag))
				{
					GridNodeBehaviour gridNodeBehaviour = fireballGo.GetComponent<GridNodeBehaviour>();
					GridNodeData gridNodeData = gridNodeBehaviour.data;
					FireballTouchedGridNode.Dispatch(gridNodeData);
				}
				else
				if(fireballGo.CompareTag(Tags.LIFTING_BALLOON))
				{
					LiftingBalloonColliderBehaviour liftingBalloonColliderBehaviour = fireballGo.GetComponent<LiftingBalloonColliderBehaviour>();
					if(liftingBalloonColliderBehaviour)
					{
						LiftingBalloonBehaviour liftingBalloonBehaviour = liftingBalloonColliderBehaviour.liftingBalloon;
						FireballTouchedLiftingBalloon.Dispatch(liftingBalloonBehaviour.data);
					}
				}
			}
		}

		private void HandleFireballExplosion(FireballBehaviour fireballBehaviour)
		{
			// The position is converted to a Vector2, which drops z.
			FireballIsExploding.Dispatch(fireballBehaviour.transform.position);
		}
	}
}
