/*
 * Points the player at a boost button and fakes its press. It highlights the button's screen rect
 * and waits for the highlight command to finish. Then it plays the click sound and dispatches
 * boostButtonPressed, as a real button press would. It requires a loaded GameplayUIRoot and throws
 * otherwise.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class TutorialBoostActivationCommand : BaseAsyncCommand
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public GameplayUISignals _gameplayUISignals { private get; set; }

        public Coroutine ExecuteAsync(BoostType boostType)
        {
            return _coroutineRunner.StartRoutine(Run(boostType));
        }

        private IEnumerator Run(BoostType boostType)
        {
            var highlightData = new HighlightAreaRoot.Data()
                .SetupHighlightArea(GetScreenRectForBoostType(boostType), 1.4f, HighlightShape.Circle)
                .SetupHand(new Vector2(0.7f, 0.6f), 85);
            yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);
            _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.BIG_BUTTON_CLICK);
            _gameplayUISignals.fromUI.boostButtonPressed.Dispatch(boostType);
        }

        /// <summary>
        /// The rect comes from the boost button's RectTransform, converted through the UI camera.
        /// It is computed once, when the routine starts.
        /// </summary>
        private static Rect GetScreenRectForBoostType(BoostType boostType)
        {
            GameplayUIRoot gameplayUiRoot = SceneRoot.GetInstance<GameplayUIRoot>();
            if (gameplayUiRoot)
            {
                return gameplayUiRoot.GetBoostButtonRectTransform(boostType).GetScreenRect(gameplayUiRoot.uiCamera);
            }
            else
            {
                throw new UnityException("A loaded GameplayUiRoot is required for this command.");
            }
        }
    }
}
