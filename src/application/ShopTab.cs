/*
 * Common base type that lets TabsPanel show and hide any tab panel alike.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
	public class ShopTab : MonoBehaviour
	{
	}
}
