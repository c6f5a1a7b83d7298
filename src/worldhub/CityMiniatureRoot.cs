/*
 * Scene root of a miniature scene, exposing its miniature container.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.worldhub
{
	public class CityMiniatureRoot : SceneRoot
	{
		public CityMiniatureContainer miniatureContainer;
	}
}
