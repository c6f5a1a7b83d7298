/*
 * Lights one flammable and runs the effects that follow: visual change, torch sound, +1 to the
 * fire objective, room completion check, scroll blocking update and a trigger check on every
 * lit-fire logic block.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public class LightUpFlammableCommand : BaseNoAllocCommand
    {
        [Inject]
        public IFireObjectiveEngine _fireObjectiveEngine { private get; set; }

        [Inject]
        public LogicModel _logicModel { private get; set; }

        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public void Execute(FireObjectiveFlammableData flammable)
        {
            // The model flag is set first because EvaluateRoomCompletionCommand reads isLit, so
            // this flammable already counts toward completing its room.
            flammable.isLit = true;
            _fireObjectiveEngine.ChangeFlammableLitStatus(flammable, true);
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.BUBBLE_LIT_TORCH, true);
            _gameplayNoAllocCommands.UpdateObjectiveCommand.Execute(config.ObjectiveType.Fire, 1);
            _gameplayNoAllocCommands.EvaluateRoomCompletionCommand.Execute();
            _gameplayNoAllocCommands.SetScrollBlockingLitFireCommand.Execute();
            var litFireLogics = _logicModel.litFireLogics;
            for (int i = 0; i < litFireLogics.Count; i++)
            {
                LitFireLogicBlock logicBlock = litFireLogics[i];
                logicBlock.CheckForTrigger();
            }
        }
    }
}
