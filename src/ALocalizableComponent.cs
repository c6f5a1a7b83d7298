/*
 * Abstract Unity component base exposing a readable and writable text property.
 */
using UnityEngine;

namespace alsanor.spiritbubbles
{
	public abstract class ALocalizableComponent : MonoBehaviour
	{
		public abstract string Text { get; set; }
	}
}
