/*
 * Exposes the camera assigned in the inspector to gameplay code through IGameplayCameraEngine.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayCameraEngine : MonoBehaviour, IBaseEngine, IGameplayCameraEngine
	{
		public Camera cameraHere;

		public Camera GetCamera()
		{
			return cameraHere;
		}
	}
}
