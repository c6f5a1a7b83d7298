/*
 * Takes its tutorial name from config and listens to the logic-line inputs under its config id. On
 * the first input that turns on, it runs ShowTutorialCommand with that name.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that shows an in-game tutorial when signalled.
    /// </summary>
    public class TutorialLogicBlock
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }

        private TutorialName _tutorialName;
        private bool _isShown;

        /// <summary>
        /// Must run before any input arrives, since the name is read only here.
        /// </summary>
        public void Setup(TutorialLogicConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            _tutorialName = config.tutorialName;
            logicLineDeserializer.ListenToInputs(config.id, HandleInput);
        }

        private void HandleInput(bool isOn)
        {
            // _isShown makes the block show its tutorial once in its life. Later on-inputs, and
            // every off-input, do nothing.
            if (isOn && !_isShown)
            {
                _isShown = true;
                _commandFactory.Get<ShowTutorialCommand>().Execute(_tutorialName);
            }
        }
    }
}
