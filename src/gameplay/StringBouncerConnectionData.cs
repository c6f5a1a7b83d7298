/*
 * Links two string bouncer pins as the two ends of one connection.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {
	public class StringBouncerConnectionData : BehaviourData<StringBouncerConnectionBehaviour>
	{
		public StringBouncerData node1;
		public StringBouncerData node2;
	}
}
