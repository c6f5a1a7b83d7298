using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Derives the player's spending segment from the dollars spent on this device.
    /// </summary>
    public class UpdateDeviceBasedPlayerSpendingCommand : BaseCommand
    {
        public void Execute()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
