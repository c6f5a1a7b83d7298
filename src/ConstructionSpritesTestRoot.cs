/*
 * Empty MonoBehaviour with no members, usable as a scene marker.
 */
using UnityEngine;

namespace alsanor.spiritbubbles
{
	public class ConstructionSpritesTestRoot : MonoBehaviour
	{
	}
}
