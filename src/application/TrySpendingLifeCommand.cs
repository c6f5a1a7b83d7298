/*
 * Checks whether the player may start a game by paying one life. The dontUseLives debug option
 * succeeds without spending; with lives above zero one life is used at the current UTC time;
 * otherwise the out-of-lives sound plays and the lives shop is shown and awaited.
 */
using System;
using System.Collections;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class TrySpendingLifeCommand : BaseAsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        public bool WasSuccessful { get; private set; }

        public UnityEngine.Coroutine ExecuteAsync(GameplayStartParameters dataForTracking, bool inGameplay, string flowForTracking)
        {
            return StartCoroutine(Run(dataForTracking, inGameplay, flowForTracking));
        }

        private IEnumerator Run(GameplayStartParameters dataForTracking, bool inGameplay, string flowForTracking)
        {
            if (DebugOptions.Instance.dontUseLives)
            {
                WasSuccessful = true;
            }
            else if (_userDataModel.inventory.livesModel.lives > 0)
            {
                _commandFactory.Get<UseLiveCommand>().Execute(DateTime.UtcNow);
                WasSuccessful = true;
            }
            else
            {
                // Falls back to a new TierPath when dataForTracking is null.
                var locationInCity = new TierPath();
                if (dataForTracking != null)
                {
                    locationInCity = dataForTracking.tierPath;
                }

                _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.OUT_OF_LIVES);
                yield return _commandFactory.Get<ShowLivesShopCommand>().ExecuteAsync(inGameplay, flowForTracking, locationInCity);
                // Stays false even if lives were bought in the shop, so the caller has to try
                // again.
                WasSuccessful = false;
            }
        }
    }
}
