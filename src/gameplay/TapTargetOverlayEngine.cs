/*
 * Keeps one marker per tap target in a dictionary keyed by the target object, so a target must be
 * shown before it can be hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Markers over the hinges that the remove-hinge boost offers to tap.
    /// </summary>
    public class TapTargetOverlayEngine : BaseEngine, ITapTargetOverlayEngine
    {
        public Transform tapTargetPrefab;

        private readonly Dictionary<TapTargetData, Transform> _tapTargets = new Dictionary<TapTargetData, Transform>();

        public void ShowTapTarget(TapTargetData tapTarget)
        {
            Transform marker = Instantiate(tapTargetPrefab, transform);
            marker.position = tapTarget.position;
            // The marker is stored under the target object itself, which is the key HideTapTarget
            // looks up.
            _tapTargets[tapTarget] = marker;
            Debug.Log("Tap target at " + marker.position);
        }

        public void HideTapTarget(TapTargetData tapTarget, bool wasTapped)
        {
            // Hiding a target that was never shown throws, because the indexer finds no key.
            // wasTapped does not change what happens.
            Destroy(_tapTargets[tapTarget].gameObject);
            _tapTargets.Remove(tapTarget);
        }
    }
}
