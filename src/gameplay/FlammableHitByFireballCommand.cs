/*
 * Tracks fire for the fireball with one model flag: touching a lit flammable sets it, and while it
 * is set, touching an unlit flammable lights it. The flag is not cleared here.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public class FlammableHitByFireballCommand : BaseNoAllocCommand
    {
        [Inject]
        public FireObjectiveModel _fireObjectiveModel { private get; set; }

        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public void Execute(FireObjectiveFlammableData flammable)
        {
            if (flammable.isLit)
            {
                _fireObjectiveModel.isFireballOnFire = true;
            }
            else if (_fireObjectiveModel.isFireballOnFire)
            {
                _gameplayNoAllocCommands.LightUpFlammableCommand.Execute(flammable);
            }
        }
    }
}
