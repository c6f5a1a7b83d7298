/*
 * Time scale returns to 1 only once the last pause reason is gone.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Removes a reason added by AddPauseStateCommand.
    /// </summary>
    public class RemovePauseStateCommand : BaseNoAllocCommand
    {
        [Inject]
        public PauseModel _pauseModel { private get; set; }

        public void Execute(PauseReason reason)
        {
            // Removes one occurrence only; a reason that is not in the list is ignored.
            _pauseModel.reasons.Remove(reason);
            if (_pauseModel.reasons.Count == 0)
            {
                Time.timeScale = 1f;
            }
        }
    }
}
