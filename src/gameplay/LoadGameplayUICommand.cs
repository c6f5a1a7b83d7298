/*
 * Awaits an additive scene load for GameplayUIRoot, so the command finishes only once that load's
 * coroutine completes.
 */
using System.Collections;
using strange.extensions.injector.api;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Loads the gameplay ui scene into the gameplay context.
    /// </summary>
    public class LoadGameplayUICommand : AsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        protected override IEnumerator Run()
        {
            yield return _commandFactory.Get<LoadSceneAdditiveCommand<GameplayUIRoot>>().ExecuteAsync();
        }
    }
}
