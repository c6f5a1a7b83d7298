/*
 * Resolves a bubble touching a flammable: a lit flammable sets the last shot bubble on fire unless
 * it is already the bubble on fire, and an unlit flammable is lit only by the bubble currently
 * recorded as on fire.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public class FlammableHitByBubbleCommand : BaseNoAllocCommand
    {
        [Inject]
        public FireObjectiveModel _fireObjectiveModel { private get; set; }

        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        [Inject]
        public GameplayStateModel _gameplayStateModel { private get; set; }

        public void Execute(FireObjectiveFlammableData flammable, BubbleData bubble)
        {
            if (ReferenceEquals(bubble, _gameplayStateModel.lastShotBubble) && flammable.isLit &&
                !ReferenceEquals(_fireObjectiveModel.bubbleOnFire, bubble))
            {
                _gameplayNoAllocCommands.SetBubbleOnFireCommand.Execute(bubble);
            }

            // Requires the flammable to be unlit, so hitting a lit one again does nothing here.
            if (!flammable.isLit && ReferenceEquals(_fireObjectiveModel.bubbleOnFire, bubble))
            {
                _gameplayNoAllocCommands.LightUpFlammableCommand.Execute(flammable);
            }
        }
    }
}
