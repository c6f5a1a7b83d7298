/*
 * Data for a string bouncer pin. It keeps its connections in a list and its neighbouring pins in a
 * set, so a pin is listed only once as a neighbour.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {

	public class StringBouncerData : BehaviourData<StringBouncerBehaviour>
	{
		public List<StringBouncerConnectionData> connections = new List<StringBouncerConnectionData>();
		public HashSet<StringBouncerData> adjacentBouncers = new HashSet<StringBouncerData>();
	}
}
