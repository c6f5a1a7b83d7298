/*
 * Keeps a single event system alive across scene loads and sets its drag threshold from the
 * screen's DPI.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace alsanor.spiritbubbles.application
{
	public class SpiritBubblesEventSystem : MonoBehaviour
	{
		private const float DRAG_THRESHOLD_INCHES = 0.12f;

		public EventSystem eventSystem;

		void Awake()
		{
			var eventSystems = FindObjectsOfType<SpiritBubblesEventSystem>();
			if (eventSystems.Length > 1)
			{
				// Make sure only one is loaded per-scene
				DestroyImmediate(gameObject);
				return;
			}

			// The object is detached to the scene root so DontDestroyOnLoad keeps it.
			transform.parent = null;
			DontDestroyOnLoad(gameObject);

			eventSystem.gameObject.SetActive(true);

			int dpiFallback = 240; // Assuming iPad3 as fallback
			// Screen.dpi is 0 when the device reports no DPI.
			float dpi = Screen.dpi != 0f ? Screen.dpi : dpiFallback;
			// Example: 0.12 inches at 240 dpi is 28.8, which truncates to 28 pixels.
			eventSystem.pixelDragThreshold = (int)(DRAG_THRESHOLD_INCHES * dpi);

		}
	}
}
