/*
 * Shared signals for switching scenes: requests to load gameplay, the city, the world hub or the
 * screen list, plus a completion signal that carries the name of the context that finished
 * loading.
 */
using Alsanor.Signals;

namespace alsanor.spiritbubbles.application
{

   public class ApplicationSignals
    {
        public readonly Signal<string> contextFinishedLoading = new Signal<string>();
        public readonly Signal<GameplayStartParameters> loadGameplaySignal = new Signal<GameplayStartParameters>();
        public readonly Signal loadWorldHubSignal = new Signal();
        public readonly Signal<GameplayResultsParameters> loadCitySignal = new Signal<GameplayResultsParameters>();
        public readonly Signal loadListOfScreensSignal = new Signal();
    }
}
