/*
 * Hinge contract: creates and destroys a hinge's view, reads its position, and passes the level
 * height on.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IHingesEngine : IBaseEngine
    {
        void SetLevelHeight(float levelHeight);
        void Create(HingeData hinge);
        void Destroy(HingeData hinge);
        Vector2 GetHingePosition(HingeData hinge);
    }
}
