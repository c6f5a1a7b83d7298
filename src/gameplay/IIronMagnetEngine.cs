using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IIronMagnetEngine : IBaseEngine
    {
        void CreateMagnet(IronMagnetData data, Vector2 position);
    }
}
