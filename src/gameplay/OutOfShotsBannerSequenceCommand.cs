/*
 * Shows the out-of-shots banner, loading its scene additively first if it is not already present,
 * and keeps it up for 1.2 seconds of unscaled time before hiding it. While the banner shows, an
 * objective-state listener sets ShouldRestartDueToChanges when the objectives become complete,
 * which cuts the display short. Both listeners are added at the start of Run and removed only
 * after the hide has finished.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class OutOfShotsBannerSequenceCommand : AsyncCommand
    {
        public bool ShouldRestartDueToChanges { get; private set; }

        private const float BANNER_DISPLAY_TIME = 1.2f;
        /// <summary>
        /// Grows by unscaled frame time, so the banner timer advances even when the game time scale
        /// is zero.
        /// </summary>
        private float _bannerDisplayTimeCountdown = 0.0f;
        private bool _bannerShouldHide;

        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public GameplaySignals _gameplaySignals { private get; set; }
        [Inject] public ObjectivesModel _objectivesModel { private get; set; }
        [Inject] public IUpdateEngine _updateEngine { private get; set; }

        protected override IEnumerator Run()
        {
            _gameplaySignals.objectiveStateChangedSignal.AddListener(HandleObjectiveStateChanged);
            _updateEngine.UnscaledUpdateSignal.AddListener(HandleUnscaledUpdate);

            GameplayOutOfShotsRoot outOfShotsRoot = SceneRoot.GetInstance<GameplayOutOfShotsRoot>();
            // Unity's bool conversion treats both a null and a destroyed root as false, and either
            // case triggers the load.
            if (!outOfShotsRoot)
            {
                LoadSceneAdditiveCommand<GameplayOutOfShotsRoot> command =
                    _commandFactory.Get<LoadSceneAdditiveCommand<GameplayOutOfShotsRoot>>();
                yield return command.ExecuteAsync();
                outOfShotsRoot = command.LoadedSceneRoot;
            }
            outOfShotsRoot.Show();

            // The wait ends on whichever comes first, the display timeout or the objective
            // completing.
            while (!_bannerShouldHide && !ShouldRestartDueToChanges)
            {
                yield return null;
            }

            // Waits for the hide to finish before returning, so the caller continues only once the
            // banner is gone.
            yield return outOfShotsRoot.Hide();

            _gameplaySignals.objectiveStateChangedSignal.RemoveListener(HandleObjectiveStateChanged);
            _updateEngine.UnscaledUpdateSignal.RemoveListener(HandleUnscaledUpdate);
        }

        private void HandleObjectiveStateChanged()
        {
            if (_objectivesModel.IsComplete)
            {
                ShouldRestartDueToChanges = true;
            }
        }

        private void HandleUnscaledUpdate(float dt)
        {
            _bannerDisplayTimeCountdown += dt;

            // With 0.5 s frames, the total reaches 1.5 on the third frame; that is more than 1.2,
            // so the flag is set then. The comparison is strict, so exactly 1.2 is not yet enough.
            if (!_bannerShouldHide &&
                _bannerDisplayTimeCountdown > BANNER_DISPLAY_TIME)
            {
                _bannerShouldHide = true;
            }
        }
    }
}
