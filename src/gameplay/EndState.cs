/*
 * Drives the end of a level in one coroutine. It waits for the shot bubble, and, while the
 * objectives are not yet complete, also for falling bubbles and active boosts or power-ups. A
 * completed objective fades the music, disables pause, hides any out-of-shots banner and plays the
 * celebration. Results are then compiled. A win unlocks zero-moves achievements and grants
 * rewards. A loss plays losing reactions and runs the failed sequence, which may restart this
 * routine or return to ShootingState after extra shots are bought. All remaining paths track the
 * round, pause the game and show the results.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class EndState : State
    {
        /// <summary>
        /// Set by the losing reaction and cleared by the cheering one. A restarted routine
        /// therefore does not replay the sad voice, and cheering plays only after a losing
        /// reaction.
        /// </summary>
        private bool _isCharacterFailAnimationActive;

        [Inject] public CoroutineRunner _coroutineRunner { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public ObjectivesModel _objectivesModel { private get; set; }
        [Inject] public ICannonEngine _cannonEngine { private get; set; }
        [Inject] public ICompanionEngine _companionEngine { private get; set; }
        [Inject] public GameplayUISignals _gameplayUISignals { private get; set; }

        protected override void HandleStart(State previousState)
        {
            StartEndOfLevelRoutine();
        }

        private void StartEndOfLevelRoutine()
        {
            _coroutineRunner.StartRoutine(EndOfLevelRoutine());
        }

        private IEnumerator EndOfLevelRoutine()
        {
            yield return _commandFactory.Get<WaitForShotBubbleCommand>().ExecuteAsync();
            // The waits can finish with the objective now complete, which is why IsComplete is
            // read again below rather than handled with an else.
            if (!_objectivesModel.IsComplete)
            {
                yield return _commandFactory.Get<WaitForFallingBubblesCommand>().ExecuteAsync();
                yield return _commandFactory.Get<WaitForBoostsAndPowerupsCommand>().ExecuteAsync();
            }

            if (_objectivesModel.IsComplete)
            {
                _gameplayNoAllocCommands.FadeGameplayBackgroundMusicCommand.Execute(
                    Sounds.Music.GAMEPLAY_MUSIC_FADE_OUT_VOLUME);
                _gameplayUISignals.toUI.setPauseButtonEnabled.Dispatch(false);
                // The banner scene exists only if an earlier failed sequence loaded it, so the
                // root can be null here.
                GameplayOutOfShotsRoot outOfShotsRoot = SceneRoot.GetInstance<GameplayOutOfShotsRoot>();
                if (outOfShotsRoot != null)
                {
                    outOfShotsRoot.Hide();
                }
                yield return _commandFactory.Get<CelebrationCommand>().ExecuteAsync();
            }

            // Compiled after any celebration, and used by the achievement, reward, tracking and
            // results steps below.
            GameplayResultsParameters gameplayResultsParameters =
                _commandFactory.Get<CompileGameplayResultsCommand>().Execute();
            _gameplayNoAllocCommands.UpdateGatheredResourcesCommand.Execute();

            if (_objectivesModel.IsComplete)
            {
                _commandFactory.Get<UnlockZeroMovesAchievementsCommand>().Execute(gameplayResultsParameters);
                _commandFactory.Get<CelebrationAndRewardsCommand>().Execute(gameplayResultsParameters);
            }
            else
            {
                // The flag check inside means a restarted routine that fails again does not repeat
                // the sad voice or animations.
                StartLosingAnimationsForCharacters();

                ObjectiveFailedSequenceCommand objectiveFailedSequence =
                    _commandFactory.Get<ObjectiveFailedSequenceCommand>();
                yield return objectiveFailedSequence.ExecuteAsync();

                // This flag is set when the objective became complete during the banner or the
                // extra-shots sequence. A fresh routine is started and this one ends, so the next
                // pass sees IsComplete and takes the win path.
                if (objectiveFailedSequence.ShouldRestartDueToChanges)
                {
                    StartEndOfLevelRoutine();
                    yield break;
                }

                // After a purchase, play resumes in ShootingState, and no tracking or results
                // happen for this round.
                if (objectiveFailedSequence.HasPurchasedExtraShots)
                {
                    StartCheeringAnimationsForCharacters();
                    ChangeState(new ShootingState());
                    yield break;
                }
            }

            // Reached on a win, or on a loss where the failed sequence neither restarted nor sold
            // extra shots.
            _gameplayNoAllocCommands.TrackEndRoundCommand.Execute(gameplayResultsParameters, false);
            _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);
            yield return _commandFactory.Get<ResultsSequenceCommand>().ExecuteAsync(gameplayResultsParameters);
        }

        private void StartLosingAnimationsForCharacters()
        {
            if (!_isCharacterFailAnimationActive)
            {
                var sound = new PlaySoundCommand.Data().ConfigureAsSFX(
                    Sounds.Voice.RACCOON_SAD, 0.5f, 1.0f, Sounds.Voice.RACCOON_SAD_VARIATIONS);
                _gameplayNoAllocCommands.PlaySoundCommand.Execute(sound);
                _cannonEngine.PlayCharacterAnimation(CannonCharacterAnimation.Losing);
                _companionEngine.PlayCharacterAnimation(CompanionCharacterAnimation.Losing);

                _isCharacterFailAnimationActive = true;
            }
        }

        private void StartCheeringAnimationsForCharacters()
        {
            if (_isCharacterFailAnimationActive)
            {
                var sound = new PlaySoundCommand.Data().ConfigureAsSFX(Sounds.Voice.RACCOON_CELEBRATION_STRONG,
                    0.8f, 1.0f, Sounds.Voice.RACCOON_CELEBRATION_STRONG_VARIATIONS);
                _gameplayNoAllocCommands.PlaySoundCommand.Execute(sound);
                _cannonEngine.PlayCharacterAnimation(CannonCharacterAnimation.Cheer);
                _companionEngine.PlayCharacterAnimation(CompanionCharacterAnimation.Cheer);

                _isCharacterFailAnimationActive = false;
            }
        }
    }
}
