using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Puts a bomb on a grid bubble next to a power-up already spawned.
    /// </summary>
    public class SpawnBombNearPowerUpCommand : SpawnPowerUpCommand
    {
        public override bool Execute(bool isCompanionSpawn)
        {
            throw new NotImplementedException("J26");
        }
    }
}
