/*
 * Plays the win celebration. It snapshots the cannon state, switches both characters to winning
 * animations and plays the objective-complete, fireworks and celebration voice sounds. It then
 * waits for the objective-complete animation and holds until at least two seconds have passed
 * since the start.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class CelebrationCommand : AsyncCommand
    {
        private const float MINIMUM_CEREMONIAL_TIME = 2f;

        [Inject] public CommandFactory _commandFactory  { protected get; set; }

        [Inject] public CannonModel _cannonModel { private get; set; }
        [Inject] public ICannonEngine _cannonEngine { private get; set; }
        [Inject] public ICompanionEngine _companionEngine { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        protected override IEnumerator Run()
        {
            // realtimeSinceStartup is not affected by Time.timeScale, so the two-second minimum
            // holds even if game time is slowed or paused.
            float timeStarted = Time.realtimeSinceStartup;

            _cannonModel.SnapshotStateBeforeFireworks();

            _cannonEngine.PlayCharacterAnimation(CannonCharacterAnimation.Winning);
            _companionEngine.PlayCharacterAnimation(CompanionCharacterAnimation.Winning);

            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.OBJECTIVE_COMPLETE);
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.FIREWORKS);
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Voice.RACCOON_CELEBRATION_LEVEL_WON);

            yield return _commandFactory.Get<ShowObjectiveCompleteAnimationCommand>().ExecuteAsync();

            // If the animation took 0.5 s, this loop waits about 1.5 s more. If it took 3 s, the
            // loop exits at once.
            while(Time.realtimeSinceStartup < timeStarted + MINIMUM_CEREMONIAL_TIME)
            {
                yield return null;
            }
        }
    }
}
