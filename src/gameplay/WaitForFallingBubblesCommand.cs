/*
 * Polls the model once per frame and ends on the first frame the falling-bubbles list is empty. If
 * the list is already empty when it runs, it ends at once.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Ends once no bubble is falling.
    /// </summary>
    public class WaitForFallingBubblesCommand : AsyncCommand
    {
        [Inject]
        public GameplayStateModel _gameplayStateModel { private get; set; }

        protected override IEnumerator Run()
        {
            while (_gameplayStateModel.fallingBubbles.Count > 0)
            {
                yield return null;
            }
        }
    }
}
