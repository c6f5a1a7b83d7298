/*
 * State panel shown while a login is in progress; it adds nothing to its base.
 */
namespace alsanor.spiritbubbles.application
{
	public class FacebookLoggingInPanel : BaseFacebookStatePanel
	{
	}
}
