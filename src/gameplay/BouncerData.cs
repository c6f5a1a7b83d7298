/*
 * Data type for a bouncer, tied to the behaviour type BouncerBehaviour.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay 
{
	public class BouncerData : BehaviourData<BouncerBehaviour> 
	{

	}

}
