/*
 * Listens to its configured logic input and turns each change from off to on into one input lock,
 * which is released when the input goes off.
 */
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that blocks the player's input while it is switched on.
    /// </summary>
    public class BlockInputSwitchBlock
    {
        [Inject] public IBlockInputEngine _blockInputEngine { private get; set; }

        /// <summary>
        /// The held lock. It is null while input is free, which is also what makes repeated on
        /// values, or repeated off values, do nothing.
        /// </summary>
        private BlockInputToken _token;

        public void Setup(BlockInputSwitchConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            logicLineDeserializer.ListenToInputs(config.id, HandleInput);
        }

        private void HandleInput(bool isOn)
        {
            if (isOn && _token == null)
            {
                _token = _blockInputEngine.LockInput("BlockInputSwitchBlock");
            }
            else if (!isOn && _token != null)
            {
                _blockInputEngine.UnlockInput(_token);
                _token = null;
            }
        }
    }
}
