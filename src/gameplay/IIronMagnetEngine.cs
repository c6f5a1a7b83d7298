/*
 * Iron magnet contract: creates magnets at a position and refreshes their state, and also provides
 * the active magnets.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IIronMagnetEngine : IBaseEngine, IActiveMagnetsProvider
    {
        void CreateMagnet(IronMagnetData data, Vector2 position);
        void UpdateMagnetState(IronMagnetData data);
    }
}
