/*
 * Engine that raises perSecondUpdateSignal with a DateTime, named as a per-second tick.
 */
using System;
using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.application
{
   public interface ITimerServiceEngine : IBaseEngine
   {
      Signal<DateTime> perSecondUpdateSignal { get; }
   }
}
