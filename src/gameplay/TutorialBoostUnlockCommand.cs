/*
 * Runs a boost's tutorial. The first time, it unlocks the boost's feature, grants three free
 * boosts and tells the UI to unlock the button. After that, it shows the boost's popup and waits
 * for it, then runs the activation tutorial and waits again. _boostType is stored before the
 * routine starts and read by both the popup property and Run.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class TutorialBoostUnlockCommand : BaseAsyncCommand
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public GameplayUISignals _gameplayUISignals { private get; set; }
        [Inject] public UserDataModel _userDataModel { private get; set; }

        private const int FREE_BOOSTS_AMOUNT_FOR_TUTORIAL = 3;

        private BoostType _boostType;
        
        /// <summary>
        /// Only RemoveHinge, Fireball and BombRush are mapped. Because Run unlocks first, an
        /// unmapped type throws only after the unlock and reward have already been applied.
        /// </summary>
        private TutorialPopupType TutorialPopupType
        {
            get
            {
                switch (_boostType)
                {
                    case BoostType.RemoveHinge:
                        return TutorialPopupType.RemoveHingeBoost;
                    case BoostType.Fireball:
                        return TutorialPopupType.FireballBoost;
                    case BoostType.BombRush:
                        return TutorialPopupType.BombRushBoost;
                    default:
                        throw new UnityException("No tutorial popup type assigned to boost type: " + _boostType);
                }
            }
        }

        public Coroutine ExecuteAsync(BoostType boostType)
        {
            // Stored on the instance rather than passed to Run, so the routine reads whatever
            // value the field holds when each step runs.
            _boostType = boostType;
            return _coroutineRunner.StartRoutine(Run());
        }

        private IEnumerator Run()
        {
            UnlockAndRewardBoostIfNeeded();
            yield return _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType);
            yield return _commandFactory.Get<TutorialBoostActivationCommand>().ExecuteAsync(_boostType);
        }

        /// <summary>
        /// Skipped when the feature is already unlocked, so repeating the tutorial grants no more
        /// boosts.
        /// </summary>
        private void UnlockAndRewardBoostIfNeeded()
        {
            string featureName = UnlockableFeatures.GetFeatureForBoost(_boostType);
            if (!_userDataModel.progress.IsFeatureUnlocked(featureName))
            {
                _commandFactory.Get<UnlockFeatureCommand>().Execute(featureName);
                _commandFactory.Get<ModifyBoostAmountCommand>().Setup(_boostType, FREE_BOOSTS_AMOUNT_FOR_TUTORIAL).Execute();
                _gameplayUISignals.toUI.unlockBoostButton.Dispatch(_boostType);
            }
        }
    }
}
