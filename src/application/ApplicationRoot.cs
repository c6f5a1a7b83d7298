namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// ApplicationRoot is handling the application environment before we even reach the StartupState
    /// </summary>

    public class ApplicationRoot : foundation.SceneRoot
    {

    }
}
