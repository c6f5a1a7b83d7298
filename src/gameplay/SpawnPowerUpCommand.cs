using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Puts a power-up on a bubble of the grid. Returns false when no bubble could take it.
    /// </summary>
    public abstract class SpawnPowerUpCommand : BaseCommand
    {
        public abstract bool Execute(bool isCompanionSpawn);
    }
}
