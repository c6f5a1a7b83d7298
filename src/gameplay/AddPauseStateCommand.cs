using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Adds a reason for gameplay to be paused. Gameplay runs again once every reason is removed.
    /// </summary>
    public class AddPauseStateCommand : BaseNoAllocCommand
    {
        [Inject]
        public PauseModel _pauseModel { private get; set; }

        public void Execute(PauseReason reason)
        {
            _pauseModel.reasons.Add(reason);
            Time.timeScale = 0f;
        }
    }
}
