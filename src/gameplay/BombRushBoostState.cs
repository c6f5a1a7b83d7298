/*
 * Runs the bomb-rush boost. When the boost routine starts it plays an activation sound, shows the
 * bomb-rush button and listens for its activation request. The first press starts a coroutine that
 * calls Activate, spawns bombs one by one while the button's activation animation plays, waits for
 * both, and then calls Complete. HandleEnd removes the listener and hides the button only if the
 * boost routine had started, so it undoes exactly what HandleBoostRoutineStart set up. The boost
 * is counted as used only when at least one bomb actually spawned.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class BombRushBoostState : BaseBoostState
    {
        /// <summary>
        /// Set on the first activation request and never cleared in this class, so repeated presses
        /// during one boost start only one ActivationRoutine.
        /// </summary>
        private bool _isButtonPressed;

        [Inject] public ConfigService _configService { private get; set; }
        [Inject] public IBombRushButtonEngine _bombRushButtonEngine { private get; set; }

        protected override BoostType BoostType
        {
            get { return BoostType.BombRush; }
        }

        protected override void HandleBoostRoutineStart()
        {
            base.HandleBoostRoutineStart();

            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.BOMB_RUSH_BOOST_ACTIVATION);

            _bombRushButtonEngine.Show();
            _bombRushButtonEngine.RequestActivationSignal.AddListener(HandleRequestActivation);
        }

        protected override void HandleEnd(State nextState)
        {
            base.HandleEnd(nextState);

            // Without this guard, a state that ended before its boost routine began would remove a
            // listener it never added and hide a button it never showed.
            if (IsBoostRoutineStarted)
            {
                _bombRushButtonEngine.RequestActivationSignal.RemoveListener(HandleRequestActivation);
                _bombRushButtonEngine.Hide();
            }
        }

        private void HandleRequestActivation()
        {
            if (!_isButtonPressed)
            {
                _isButtonPressed = true;
                _coroutineRunner.StartRoutine(ActivationRoutine());
            }
        }

        private IEnumerator ActivationRoutine()
        {
            Activate();

            // Spawning runs as its own coroutine alongside the button animation. The routine waits
            // for the animation first and then for the spawn coroutine, so Complete runs only
            // after the longer of the two has finished.
            Coroutine bombSpawnRoutine = _coroutineRunner.StartRoutine(BombSpawnRoutine());
            yield return _bombRushButtonEngine.PlayActivationAnimation();
            yield return bombSpawnRoutine;

            Complete();
        }

        private IEnumerator BombSpawnRoutine()
        {
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.BOMB_RUSH_BOOST_BUTTON_PRESS);
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.BOMB_RUSH_BOOST_SPAWNING_SEQUENCE);
            // Half a second passes between the press sounds and the first spawn. With a count of
            // n, the spawn coroutine lasts about 0.5 + 0.2·n seconds.
            yield return new WaitForSeconds(0.5f);

            int bombsSpawnedCount = 0;
            // The count comes from the balancing config. A value of zero or less skips the loop,
            // so nothing spawns and the boost is not counted as used.
            int spawnAmount = 
                _configService.GetConfig<BalancingGeneralConfig>().boosts.bombRushBombCount;
            for (int i = 0; i < spawnAmount; i++)
            {
                SpawnPowerUpCommand spawnCommand;
                // Only the first bomb uses SpawnBombCommand, and every later one uses
                // SpawnBombNearPowerUpCommand. With a count of 3, that is one SpawnBomb followed
                // by two near-power-up spawns.
                if (i == 0)
                {
                    spawnCommand = _commandFactory.Get<SpawnBombCommand>();
                }
                else
                {
                    spawnCommand = _commandFactory.Get<SpawnBombNearPowerUpCommand>();
                }
                // Execute reports whether a bomb was placed. A failed spawn gets no sound and no
                // count, but the loop still waits 0.2 s, so the pacing stays the same.
                bool didSpawn = spawnCommand.Execute(false);

                if (didSpawn)
                {
                    bombsSpawnedCount++;
                    var data = new PlaySoundCommand.Data().ConfigureAsSFX(
                        Sounds.Gameplay.BOMB_RUSH_BOOST_POWERUP_SPAWNING, pitch: Random.Range(0.8f, 1.2f));
                    _gameplayNoAllocCommands.PlaySoundCommand.Execute(data);
                }
                yield return new WaitForSeconds(0.2f);
            }

            if (bombsSpawnedCount > 0)
            {
                CountBoostAsUsed();
            }
        }
    }
}
