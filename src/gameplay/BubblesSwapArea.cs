/*
 * Describes two circular swap areas, one for the queued bubble and one for the loaded bubble, each
 * set as a center Transform and a radius. GetSwapAreaData copies the current world positions and
 * radii into a Data struct, and both circles are drawn in the editor while the object is selected.
 */
using System.Runtime.Serialization.Formatters;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class BubblesSwapArea : MonoBehaviour
    {
        public Transform queuedBubbleSwapAreaCenter;
        public Transform loadedBubbleSwapAreaCenter;
        public float queuedBubbleSwapAreaRadius;
        public float loadedBubbleSwapAreaRadius;

        public struct Data
        {
            public Vector3 queuedBubbleSwapAreaCenter;
            public Vector3 loadedBubbleSwapAreaCenter;
            public float queuedBubbleSwapAreaRadius;
            public float loadedBubbleSwapAreaRadius;
        }

        public Data GetSwapAreaData()
        {
            // Positions are copied at call time, so the struct does not follow later moves of the
            // centers. Both center transforms must be assigned, or reading position fails.
            return new Data
            {
                queuedBubbleSwapAreaCenter = queuedBubbleSwapAreaCenter.position,
                loadedBubbleSwapAreaCenter = loadedBubbleSwapAreaCenter.position,
                queuedBubbleSwapAreaRadius = queuedBubbleSwapAreaRadius,
                loadedBubbleSwapAreaRadius = loadedBubbleSwapAreaRadius
            };
        }

        void OnDrawGizmosSelected()
        {
            // Skips an unassigned center so the other circle still draws during setup.
            if (queuedBubbleSwapAreaCenter != null)
            {
                Gizmos.DrawWireSphere(queuedBubbleSwapAreaCenter.position, queuedBubbleSwapAreaRadius);
            }

            if (loadedBubbleSwapAreaCenter != null)
            {
                Gizmos.DrawWireSphere(loadedBubbleSwapAreaCenter.position, loadedBubbleSwapAreaRadius);
            }
        }
    }
}
