/*
 * Holds the folding Animation that a hub page samples as it scrolls.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.worldhub
{
	public class CityMiniatureContainer : MonoBehaviour
	{
		public Animation foldingAnimation;
	}
}
