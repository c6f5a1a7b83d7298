/*
 * Three-stage initialization status. NotInitialized is 0 and so the default.
 */
namespace alsanor.spiritbubbles.application
{
    public enum InitializationState
    {
        NotInitialized,
        Initializing,
        Initialized
    }
}
