/*
 * Behaviour for a string bouncer pin, exposing its sprite renderer.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {

	public class StringBouncerBehaviour : DataBehaviour<StringBouncerData> 
	{
		public SpriteRenderer spriteRenderer;
	}
}
