/*
 * Command that asks the social identity service to try a first login or a silent re-sign-in.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class TryIdentityFirstLoginOrSilentResignInCommand : BaseCommand
	{
		[Inject]
		public ISocialIdentityService _socialIdentityService { private get; set; }

		public void Execute()
		{
			_socialIdentityService.TryFirstLoginOrSilentResignIn();
		}
	}
}
