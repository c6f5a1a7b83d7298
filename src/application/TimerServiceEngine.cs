using System;
using System.Collections;
using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Engine that dispatches the current UTC time about once per second, for as long as the object
	/// runs. The coroutine starts in Unity's Start.
	/// </summary>
	public class TimerServiceEngine : BaseEngine, ITimerServiceEngine
	{
		public TimerServiceEngine()
		{
			perSecondUpdateSignal = new Signal<DateTime>();
		}

		public Signal<DateTime> perSecondUpdateSignal { get; private set; }

		private void Start()
		{
			StartCoroutine(PerSecondUpdate());
		}

		private IEnumerator PerSecondUpdate()
		{
			while (true)
			{
				// A listener that throws is caught and logged, so one failure does not stop later
				// ticks.
				try
				{
					perSecondUpdateSignal.Dispatch(DateTime.UtcNow);
				}
				catch (Exception e)
				{
					SBDebug.LogError(e);
				}

				// Each tick waits on CoroutineUtils.WaitForSecondsRealtime(1f) before the next
				// dispatch.
				yield return StartCoroutine(CoroutineUtils.WaitForSecondsRealtime(1f));
			}
		}
	}
}
