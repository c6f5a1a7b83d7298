/*
 * Turns Unity's Update and LateUpdate callbacks into signals that other code subscribes to,
 * passing each frame's delta time.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class UpdateEngine : BaseEngine, IUpdateEngine
    {
        public Signal<float> UpdateSignal { get; private set; }
        public Signal<float> LateUpdateSignal { get; private set; }
        public Signal<float> UnscaledUpdateSignal { get; private set; }

        /// <summary>
        /// The signals are created in the constructor, so listeners can be added before the first
        /// frame.
        /// </summary>
        public UpdateEngine()
        {
            UpdateSignal = new Signal<float>();
            LateUpdateSignal = new Signal<float>();
            UnscaledUpdateSignal = new Signal<float>();
        }

        private void Update()
        {
            // Scaled time is sent first, then unscaled time in the same frame. When the time scale
            // is 0, as in a pause, Time.deltaTime is 0 while the unscaled signal still gets real
            // frame time.
            UpdateSignal.Dispatch(Time.deltaTime);
            UnscaledUpdateSignal.Dispatch(Time.unscaledDeltaTime);
        }

        private void LateUpdate()
        {
            LateUpdateSignal.Dispatch(Time.deltaTime);
        }
    }
}
