/*
 * Unity component for a sticky bubble. It reports its circle collider radius as both collision and
 * scan radius. It sets its layer by name and forwards each 2D collision to the engine's collision
 * signal when both objects are active. SetStickBubbleEngine must run before any collision, because
 * the handler uses that reference.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class StickyBubbleBehaviour : DataBehaviour<StickyBubbleData>, IAdjacentNodeScanner
	{
		public CircleCollider2D circleCollider;

		public Rigidbody2D rigidBody2D;

		private StickyBubbleEngine _stickyBubbleEngine;

		public float GetAdjacentNodeScanRadius()
		{
			return GetCollisionRadius();
		}

		public float GetCollisionRadius()
		{
			return circleCollider.radius;
		}

		public void SetLayer(string layerName)
		{
			int layer = LayerMask.NameToLayer(layerName);
			base.gameObject.layer = layer;
		}

		public void SetStickBubbleEngine(StickyBubbleEngine stickyBubbleEngine)
		{
			_stickyBubbleEngine = stickyBubbleEngine;
		}

		private void OnCollisionEnter2D(Collision2D collision)
		{
			GameObject gameObject = collision.gameObject;
			if (base.gameObject.activeSelf && gameObject.activeSelf)
			{
				_stickyBubbleEngine.StickyBubbleCollisionSignal.Dispatch(this, gameObject);
			}
		}
	}
}
