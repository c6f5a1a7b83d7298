using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Builds an aiming trajectory by casting along the aim and bouncing off what it hits, one
    /// segment after another. Subclasses choose the cast and which hits count.
    /// </summary>
    public abstract class BaseAimingLineBuilder
    {
        /// <summary>
        /// Hits closer than this to the cast's start are the surface just bounced off.
        /// </summary>
        protected const float IGNORE_CLOSE_HIT_DISTANCE = 0.01f;

        protected Vector2 CurrentPosition { get; private set; }
        protected Vector2 CurrentDirection { get; private set; }

        /// <summary>
        /// The points of the trajectory from startPosition at angle degrees (0 is straight up):
        /// the start, each bounce and the end.
        /// </summary>
        private const int MAX_BOUNCES = 2;

        private readonly RaycastHit2D[] _castHits = new RaycastHit2D[20];

        public List<Vector3> GetTrajectory(Vector3 startPosition, float angle)
        {
            List<Vector3> trajectory = new List<Vector3> { startPosition };
            CurrentPosition = startPosition;
            CurrentDirection = Quaternion.Euler(0f, 0f, angle) * Vector3.up;
            for (int bounce = 0; bounce <= MAX_BOUNCES; bounce++)
            {
                RaycastHit2D hit;
                if (!ChooseFirstAppropriateHit(_castHits, PerformCast(_castHits), out hit))
                {
                    break;
                }
                CurrentPosition = CurrentPosition + CurrentDirection * hit.distance;
                trajectory.Add(CurrentPosition);
                if (!IsBouncingFromHit(hit))
                {
                    return trajectory;
                }
                CurrentDirection = Vector2.Reflect(CurrentDirection, hit.normal);
            }
            return trajectory;
        }

        protected abstract int PerformCast(RaycastHit2D[] castHits);

        protected abstract bool ChooseFirstAppropriateHit(RaycastHit2D[] rayCastHits, int hitsNumber, out RaycastHit2D hit);

        protected virtual bool IsBouncingFromHit(RaycastHit2D hit)
        {
            return hit.collider.gameObject.CompareTag(Tags.WALL) || hit.collider.gameObject.CompareTag(Tags.BOUNCER);
        }
    }
}
