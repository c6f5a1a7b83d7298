/*
 * Keeps a short history of aim angles, storing at most one sample per 1/60 s, with index 0 the
 * newest. On release, if the older samples were steady and only the newest changed, it returns the
 * oldest stored angle, so a quick flick while letting go does not redirect the shot. With the
 * feature flag off it returns the newest sample.
 */
using System.Diagnostics;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class FlickRejector
	{
		private const float SAMPLING_WINDOW_IN_SECONDS = 0.1f;
		private const int BUFFER_SIZE = 6; // 0.1 secs to 6 samples at 60fps
		private const int IDLE_THRESHOLD_INDEX = 2;

		private float _samplingInterval;
		private DragSample[] _dragSamples;

		public FlickRejector()
		{
			_samplingInterval = SAMPLING_WINDOW_IN_SECONDS / BUFFER_SIZE;
			_dragSamples = new DragSample[BUFFER_SIZE];
		}

		public void Reset()
		{
			for (int i = 0; i < BUFFER_SIZE; i++)
			{
				_dragSamples[i] = new DragSample();
			}
		}

		/// <summary>
		/// A sample that comes within the interval after the newest one is dropped, not averaged
		/// in. After Reset the stored timestamps are 0, so the next sample is taken.
		/// </summary>
		public void Record(float angle, float timeStamp)
		{
			float elapsedTime = timeStamp - _dragSamples[0].timeStamp;
			if (elapsedTime > _samplingInterval)
			{
				for (int i = BUFFER_SIZE - 1; i >= 1; i--)
				{
					_dragSamples[i] = _dragSamples[i - 1];
				}
				_dragSamples[0] = new DragSample
				{
					angle = angle,
					timeStamp = timeStamp
				};
			}
		}

		/// <summary>
		/// When a flick is found, returns the oldest sample that has a nonzero timestamp, since a
		/// zero timestamp marks an empty slot. If every slot is empty it returns 0.
		/// </summary>
		public float GetNoFlickAngle()
		{
			if (!FeatureFlagsContainer.Instance.flickRejection)
			{
				return _dragSamples[0].angle;
			}
			bool didFlick = DidFlick();
			if (didFlick)
			{
				for (int i = BUFFER_SIZE - 1; i >= 0; i--)
				{
					if (_dragSamples[i].timeStamp != 0f)
					{
						return _dragSamples[i].angle;
					}
				}
				return 0f;
			}
			return _dragSamples[0].angle;
		}

		/// <summary>
		/// A flick means samples 2 to 5 all lie within 0.01 of sample 2, whatever samples 0 and 1
		/// did. For [30, 20, 10, 10, 10, 10] this is true and 10 is used. Empty slots read as angle
		/// 0, so they can count as steady.
		/// </summary>
		private bool DidFlick()
		{
			float idleAngle = _dragSamples[IDLE_THRESHOLD_INDEX].angle;
			for (int i = IDLE_THRESHOLD_INDEX + 1; i < BUFFER_SIZE; i++)
			{
				if (Mathf.Abs(_dragSamples[i].angle - idleAngle) > 0.01f) // threshold
				{
					return false;
				}
			}
			return true;
		}

		[Conditional("SPIRIT_BUBBLES_CI")]
		private void CI_DebugPrintBuffer()
		{
			string printString = string.Empty;
			for (int i = 0; i < BUFFER_SIZE; i++)
			{
				printString += _dragSamples[i].angle.ToString() + " ";
			}
			UnityEngine.Debug.Log("Drag samples: " + printString);
		}

		private struct DragSample
		{
			public float angle;
			public float timeStamp;
		}
	}
}
