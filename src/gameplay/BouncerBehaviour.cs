/*
 * Bouncer view bound to BouncerData; BouncersEngine hands its sprite renderer to the removal
 * animation.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;


namespace alsanor.spiritbubbles.gameplay
{
	public class BouncerBehaviour : DataBehaviour<BouncerData>
	{
		public SpriteRenderer spriteRenderer;
	}
}
