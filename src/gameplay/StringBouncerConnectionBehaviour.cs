/*
 * Stretches a connection object between two string bouncer pins. The object is parented to the
 * first pin and sits at its origin. Its up axis points toward the second pin, and its height is
 * scaled so that the collider spans the gap.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {

	public class StringBouncerConnectionBehaviour : DataBehaviour<StringBouncerConnectionData> 
	{
		public BoxCollider2D boxCollider;
		public SpriteRenderer spriteRenderer;

		public void Connect(StringBouncerBehaviour bouncer1, StringBouncerBehaviour bouncer2) {
			Vector3 vec12 = bouncer2.transform.position - bouncer1.transform.position;

			// Gap length divided by collider height. For example, pins 3 apart with a collider
			// height of 0.5 give a Y scale of 6.
			float lengthRatio = vec12.magnitude / boxCollider.size.y;

			transform.SetParent(bouncer1.transform);
			transform.localPosition = Vector3.zero;
			transform.up = vec12;
			transform.localScale = new Vector3(1, lengthRatio, 1);
		}

	}

}
