/*
 * Connects the cannon engine to the tap, drag and per-frame update signals, and routes the
 * engine's shoot and swap requests to commands. Shots go through a ShootBubbleCommand fetched from
 * the factory on each request. Swaps reuse the single command held by GameplayNoAllocCommands.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Feeds the player's input and the frame updates to the cannon, and turns its shot and swap
    /// requests into commands.
    /// </summary>
    public class CannonController : BaseCommandController
    {
        [Inject] public ICannonEngine _cannonEngine { private get; set; }
        [Inject] public IGameplayInputEngine _gameplayInputEngine { private get; set; }
        [Inject] public IUpdateEngine _updateEngine { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        protected override void OnPostConstruct()
        {
            _gameplayInputEngine.TapSignal.AddListener(_cannonEngine.HandleTapInput);
            _gameplayInputEngine.DragSignal.AddListener(_cannonEngine.HandleDragInput);
            _updateEngine.UpdateSignal.AddListener(_cannonEngine.HandleUpdate);
            _cannonEngine.RequestShootBubble.AddListener(HandleShootBubble);
            _cannonEngine.RequestSwapBubbles.AddListener(HandleSwapBubbles);
        }

        /// <summary>
        /// Each of the five listeners added in OnPostConstruct is removed here with the same
        /// handler. A listener added there but not removed here would keep reaching the engine
        /// after teardown.
        /// </summary>
        protected override void OnDeconstruct()
        {
            _gameplayInputEngine.TapSignal.RemoveListener(_cannonEngine.HandleTapInput);
            _gameplayInputEngine.DragSignal.RemoveListener(_cannonEngine.HandleDragInput);
            _updateEngine.UpdateSignal.RemoveListener(_cannonEngine.HandleUpdate);
            _cannonEngine.RequestShootBubble.RemoveListener(HandleShootBubble);
            _cannonEngine.RequestSwapBubbles.RemoveListener(HandleSwapBubbles);
        }

        private void HandleShootBubble(CannonEngine.ShootBubbleVO shot)
        {
            // The engine's shot data passes straight to a fresh command from the factory.
            _commandFactory.Get<ShootBubbleCommand>().Execute(shot);
        }

        private void HandleSwapBubbles()
        {
            // Unlike the shot, the swap takes no data and reuses the shared no-alloc command.
            _gameplayNoAllocCommands.SwapCannonBubblesCommand.Execute();
        }
    }
}
