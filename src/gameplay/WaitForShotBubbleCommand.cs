using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Ends once no shot bubble is in flight.
    /// </summary>
    public class WaitForShotBubbleCommand : AsyncCommand
    {
        [Inject]
        public GameplayStateModel _gameplayStateModel { private get; set; }

        protected override IEnumerator Run()
        {
            while (_gameplayStateModel.activeShotBubble != null)
            {
                yield return null;
            }
        }
    }
}
