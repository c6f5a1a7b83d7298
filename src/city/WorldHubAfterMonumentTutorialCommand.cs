using System.Collections;

namespace alsanor.spiritbubbles.city
{
	/// <summary>
	/// Runs when the level after the first city's last monument unlocks: guides the player to the world hub.
	/// </summary>
	public class WorldHubAfterMonumentTutorialCommand : BaseTutorialCommand
	{
		protected override IEnumerator Run()
		{
			throw new System.NotImplementedException("J16");
		}
	}
}
