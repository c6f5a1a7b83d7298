/*
 * Engine contract for showing a tap target and hiding it, noting whether it was tapped.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ITapTargetOverlayEngine : IBaseEngine
    {
        void ShowTapTarget(TapTargetData tapTarget);
        void HideTapTarget(TapTargetData tapTarget, bool wasTapped);
    }
}
