/*
 * Fireball projectile contract: launches from a position at an angle, and signals the explosion
 * point and the grid nodes and lifting balloons it touches.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IFireballProjectileEngine : IBaseEngine
    {
        Signal<Vector2> FireballIsExploding { get; }
        Signal<GridNodeData> FireballTouchedGridNode { get; }
        Signal<LiftingBalloonData> FireballTouchedLiftingBalloon { get; }

        void LaunchFireball(Vector2 startPosition, float angle);
    }
}
