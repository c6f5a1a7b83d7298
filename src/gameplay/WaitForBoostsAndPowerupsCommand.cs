using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Ends once no boost and no power-up is still at work. The end state replaces a running
    /// boost state, so only the power-ups it set off can still be active here.
    /// </summary>
    public class WaitForBoostsAndPowerupsCommand : AsyncCommand
    {
        [Inject] public GameplayStateModel _gameplayStateModel { private get; set; }

        protected override IEnumerator Run()
        {
            while (_gameplayStateModel.activePowerUps.Count > 0)
            {
                yield return null;
            }
        }
    }
}
