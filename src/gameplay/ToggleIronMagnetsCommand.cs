/*
 * Flips each magnet in the model in turn and tells the engine right after, so each view follows
 * its new state.
 */
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Switches every iron magnet between active and inactive after a shot.
    /// </summary>
    public class ToggleIronMagnetsCommand : BaseNoAllocCommand
    {
        [Inject] public IronMagnetModel _ironMagnetModel { private get; set; }
        [Inject] public IIronMagnetEngine _ironMagnetEngine { private get; set; }

        public void Execute()
        {
            foreach (IronMagnetData magnet in _ironMagnetModel.ironMagnets)
            {
                // Active becomes Inactive, and any other state becomes Active.
                magnet.state = magnet.state == IronMagnetState.Active ? IronMagnetState.Inactive : IronMagnetState.Active;
                _ironMagnetEngine.UpdateMagnetState(magnet);
            }
        }
    }
}
