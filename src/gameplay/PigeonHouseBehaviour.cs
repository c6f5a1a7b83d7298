/*
 * Ties a pigeon house's rigidbody to grid bubbles with distance joints and later releases them.
 * ConnectTo builds a set of joints for one house position, between three points on the house
 * around that position's anchor and three points on the bubble. It stores the set in a
 * per-position dictionary. DisconnectFrom destroys the stored set, plays the break sounds and
 * hands the rope visual back to the house for shaking and fading.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class PigeonHouseBehaviour : DataBehaviour<PigeonHouseData>
	{
		/// <summary>
		/// Joints grouped by position. Add throws if a position is already present, and
		/// DisconnectFrom throws KeyNotFoundException for a position never connected.
		/// </summary>
		readonly Dictionary<PigeonHouseBubblePosition, List<DistanceJoint2D>> _positionToJoints = new Dictionary<PigeonHouseBubblePosition, List<DistanceJoint2D>>();

		public PigeonHouseVisualBehaviour visualBehaviour;
		public Rigidbody2D houseRigidbody;
		public Transform topLeftAnchor;
		public Transform topRightAnchor;
		public Transform bottomLeftAnchor;
		public Transform bottomRightAnchor;
		public Transform bottomAnchor;
		public Collider2D houseCollider;
		public Transform characterAnchor;

		public void ConnectTo(PigeonHouseBubblePosition position, GridNodeBehaviour bubble)
		{
			List<DistanceJoint2D> joints = new List<DistanceJoint2D> ();

			// Bottom is the only side position; for it the offsets run along Y instead of X.
			bool onSide = IsOnSideOfHouse (position);

			// Bubble-local offsets of ±0.2. TopLeft gives (-0.2, 0) and (0.2, 0); Bottom gives (0,
			// -0.2) and (0, 0.2).
			Vector3 localRightAnchor = new Vector3 (onSide ? 0 : -0.2f, onSide ? -0.2f : 0);
			Vector3 localLeftAnchor = new Vector3 (onSide ? 0 : 0.2f, onSide ? 0.2f : 0);

			// World offsets of ±0.8 around the anchor, spread along the same axis as the bubble
			// offsets.
			Vector3 localRightHouseAnchor = new Vector3 (onSide ? 0 : -0.8f, onSide ? -0.8f : 0);
			Vector3 localLeftHouseAnchor = new Vector3 (onSide ? 0 : 0.8f, onSide ? 0.8f : 0);

			Transform anchorTransform = GetAnchor(position);
			Vector3 rightHouseAnchor = anchorTransform.position + localRightHouseAnchor;
			Vector3 leftHouseAnchor = anchorTransform.position + localLeftHouseAnchor;

			Vector3[] houseAnchors = new Vector3[] { anchorTransform.position, rightHouseAnchor, leftHouseAnchor};
			Vector3[] bubbleAnchors = new Vector3[] { Vector3.zero, localRightAnchor, localLeftAnchor };

			// Pairs every house point with every bubble point, so 3 × 3 = 9 joints are made per
			// position.
			for(int i = 0 ; i < houseAnchors.Length ; i++)
			{
				for(int j = 0 ; j < bubbleAnchors.Length ; j ++)
				{
					DistanceJoint2D joint = houseRigidbody.gameObject.AddComponent<DistanceJoint2D> ();
					joints.Add (joint);

					// DistanceJoint2D.anchor is in the house body's local space, so the world
					// point is converted. connectedAnchor is local to the bubble body, so the
					// offsets are used as they are.
					joint.anchor = houseRigidbody.transform.InverseTransformPoint (houseAnchors[i]);
					joint.connectedAnchor = bubbleAnchors [j];
					// The length is the current gap between the house point and the offset bubble
					// point, so the joint holds the present pose instead of pulling.
					joint.distance = (houseAnchors[i] - bubble.transform.position - bubbleAnchors[j]).magnitude;

				}
			}

			foreach(DistanceJoint2D joint in joints)
			{
				joint.enabled = true;
				joint.enableCollision = true;

				joint.connectedBody = bubble.rigidbody2DHere;
				// False makes each joint keep a fixed length rather than acting only as a maximum.
				joint.maxDistanceOnly = false;
			}

			_positionToJoints.Add(position, joints);

			visualBehaviour.SetRopeVisible (position, true);
			// Parented to the bubble, the rope visual follows it while connected.
			visualBehaviour.ParentRopeTo (position, bubble.transform);
		}

		public void DisconnectFrom(PigeonHouseBubblePosition position)
		{
			foreach (DistanceJoint2D joint in _positionToJoints [position])
			{
				Destroy (joint);
			}

			AudioEngine.Instance.PlaySFX (Sounds.Gameplay.PIGEON_HOUSE_DESTROY_SUPPORT, false, UnityEngine.Random.Range(0, Sounds.Gameplay.PIGEON_HOUSE_DESTROY_SUPPORT_VARIATIONS), UnityEngine.Random.Range (0.7f, 1.0f), UnityEngine.Random.Range (0.7f, 1.0f));
			AudioEngine.Instance.PlaySFX (Sounds.Gameplay.PIGEON_DISAPPOINTED, false, UnityEngine.Random.Range(0, Sounds.Gameplay.PIGEON_DISAPPOINTED_VARIATIONS), UnityEngine.Random.Range(0.95f, 1.05f), 1.0f);

			// The rope goes back under the house before fading, so it stays with the house after
			// the bubble leaves.
			visualBehaviour.ParentRopeTo (position, transform);
			visualBehaviour.PlayShake ();
			visualBehaviour.PlayFadeOutRope (position);
		}

		static bool IsOnSideOfHouse(PigeonHouseBubblePosition position)
		{
			return position == PigeonHouseBubblePosition.Bottom;
		}

		Transform GetAnchor(PigeonHouseBubblePosition position)
		{
			switch(position)
			{
				case PigeonHouseBubblePosition.TopLeft:
					return topLeftAnchor;
				case PigeonHouseBubblePosition.TopRight:
					return topRightAnchor;
				case PigeonHouseBubblePosition.BottomLeft:
					return bottomLeftAnchor;
				case PigeonHouseBubblePosition.BottomRight:
					return bottomRightAnchor;
				case PigeonHouseBubblePosition.Bottom:
					return bottomAnchor;
			}
			// Any position without a case falls back to the top-left anchor.
			return topLeftAnchor;
		}
	}
}
