using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Puts a bomb on an on-screen grid bubble.
    /// </summary>
    public class SpawnBombCommand : SpawnPowerUpCommand
    {
        public override bool Execute(bool isCompanionSpawn)
        {
            throw new NotImplementedException("J26");
        }
    }
}
