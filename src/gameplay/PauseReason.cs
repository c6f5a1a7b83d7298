/*
 * Reasons for pausing gameplay, stored in PauseModel.reasons and removed by
 * RemovePauseStateCommand.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum PauseReason
    {
        GameLogic,
        Tutorial
    }
}
