/*
 * Groups the city's signals into three holders, each created once per CitySignals instance:
 * signals sent to the UI, button signals raised by the UI, and daily challenge signals.
 * CityContext binds this as a singleton, so dispatchers and listeners share the same signal
 * objects.
 */
using System;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {
  public class CitySignals {
    public readonly ToUI toUI = new ToUI();
    public readonly FromUI fromUI = new FromUI();
    public readonly DailyChallengeSignals dailyChallengeSignals = new DailyChallengeSignals();

    public class ToUI {
      public Signal<bool> setWorldHubButtonEnabledSignal = new Signal<bool>();
    }

    public class FromUI {
      public ButtonSignal settingsButtonPressedSignal = new ButtonSignal();
      public ButtonSignal worldButtonPressedSignal = new ButtonSignal();
      public ButtonSignal debugButtonPressedSignal = new ButtonSignal();
      public ButtonSignal shopButtonPressedSignal = new ButtonSignal();
    }

    public class DailyChallengeSignals {
      public Signal<TimeSpan> tickDailyChallenge = new Signal<TimeSpan>();
      /// <summary>
      /// Carries the uuid of the challenge that ran out.
      /// </summary>
      public Signal<string> timeUpDailyChallenge = new Signal<string>();
    }
  }
}
