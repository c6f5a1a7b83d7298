/*
 * Launches the game in a child process and checks that the launcher's services report their setup
 * in a fixed order, ending with the Application scene loaded; InOrder allows any other output
 * between the expected lines.
 */
using Xunit;

namespace Game.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void LauncherStartsItsServicesInOrderThenLoadsTheApplicationScene()
        {
            var output = new HostRun().Run("quit");

            HostRun.InOrder(output,
                "Setup ErrorAnalytics",
                "SBS: init " + SbsEnvironment.ID_CI + " version 1.4.0",
                "Tracking: init",
                "SBS: authenticated user",
                "Facebook: init YOUR_FACEBOOK_APP_ID_CI",
                "Setup ImageCacheService",
                "Setup Helpshift",
                "Load Application",
                "Scene loaded: Application");
        }
    }
}
