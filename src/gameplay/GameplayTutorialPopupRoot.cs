/*
 * Shows an in-game tutorial popup. SetupForPopupType picks the localized text for the popup type
 * and starts a coroutine that additively loads an animation scene named after that type, moves its
 * TutorialSceneAnimator under animationRootAnchor and starts it. The close button stays disabled
 * from OnPostConstruct until that coroutine ends. When the unskippableInGameTutorials flag is set,
 * the coroutine first waits out one animation loop, capped at MAX_INPUT_BLOCKING_TIME seconds,
 * while a badge counts down the seconds left. The back button dismisses only once the close button
 * is enabled, and closing stops the animator.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

// ReSharper disable once CheckNamespace
namespace alsanor.spiritbubbles.gameplay
{
    public class GameplayTutorialPopupRoot : AnimatedModalSceneRoot
    {
        /// <summary>
        /// Upper bound in seconds on how long the close and back buttons stay blocked; a longer
        /// animation loop is cut to this value.
        /// </summary>
        private const float MAX_INPUT_BLOCKING_TIME = 10f;

        public TextMeshProUGUI label;

        public CanvasGroup animationFrame;
        public CanvasGroup closeButtonCanvasGroup;
        public Button closeButton;
        public Transform animationRootAnchor;
        public CanvasGroup countdownBadgeGroup;
        public TextMeshProUGUI countdownBadgeLabel;

        /// <summary>
        /// A popup type missing from this table makes SetupForPopupType throw, so no popup is shown
        /// without text.
        /// </summary>
        private static readonly Dictionary<TutorialPopupType, string> locaKeysForTutorials =
            new Dictionary<TutorialPopupType, string>
            {
                {TutorialPopupType.MatchThree, LocaKeys.TUTORIAL_popup_match_three},
                {TutorialPopupType.BubbleBounce, LocaKeys.TUTORIAL_popup_bubble_bounce},
                {TutorialPopupType.ChainReaction, LocaKeys.TUTORIAL_popup_chain_reaction},
                {TutorialPopupType.GoldenHinge, LocaKeys.TUTORIAL_popup_golden_hinge},
                {TutorialPopupType.Collectible, LocaKeys.TUTORIAL_popup_collectible},
                {TutorialPopupType.Companion, LocaKeys.TUTORIAL_popup_companion},
                {TutorialPopupType.ObjectiveBalloonBlock, LocaKeys.TUTORIAL_popup_objective_balloon_block},
                {TutorialPopupType.ObjectiveBalloonBounce, LocaKeys.TUTORIAL_popup_objective_balloon_bounce},
                {TutorialPopupType.ObjectiveFire, LocaKeys.TUTORIAL_popup_objective_fire},
                {TutorialPopupType.RemoveHingeBoost, LocaKeys.TUTORIAL_popup_remove_hinge_boost},
                {TutorialPopupType.FireballBoost, LocaKeys.TUTORIAL_popup_fireball_boost},
                {TutorialPopupType.BombRushBoost, LocaKeys.TUTORIAL_popup_bomb_rush_boost},
                {TutorialPopupType.Hinge, LocaKeys.TUTORIAL_popup_hinge},
                {TutorialPopupType.PigeonHouseDestruction, LocaKeys.TUTORIAL_popup_objective_pigeon_house},
                {TutorialPopupType.PigeonHouseHinge, LocaKeys.TUTORIAL_popup_objective_pigeon_screw},
            };
        
        /// <summary>
        /// Set once the animation scene has loaded, and kept after its scene root is destroyed so
        /// the close sequence can stop it.
        /// </summary>
        private TutorialSceneAnimator _sceneAnimator;

        [Inject]
        public CoroutineRunner _coroutineRunner { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public FeatureFlags _featureFlags { private get; set; }
        
        public override void OnPostConstruct()
        {
            // The button stays disabled until the tutorial animation has started, and for
            // unskippable tutorials until the countdown ends; HandleBackButton reads this same
            // flag.
            closeButton.AddClickListener(Dismiss);
            closeButton.interactable = false;
            // The badge starts hidden and CountdownRoutine fades it in.
            countdownBadgeGroup.alpha = 0;
        }

        /// <summary>
        /// Needs the injected properties to be set, because it uses the coroutine runner and the
        /// command factory.
        /// </summary>
        public void SetupForPopupType(TutorialPopupType popupType)
        {
            if (locaKeysForTutorials.ContainsKey(popupType))
            {
                label.text = L.Format(locaKeysForTutorials[popupType]);
                // The scene name is built from the enum name, so TutorialPopupType.Hinge loads
                // "HingeGameplayTutorialPopupAnimation".
                _coroutineRunner.StartRoutine(
                    LoadAnimationSceneAndStartAnimationRoutine($"{popupType}GameplayTutorialPopupAnimation"));
            }
            else
            {
                throw new UnityException("No loca key found for popup type: " + popupType);
            }
        }

        private IEnumerator LoadAnimationSceneAndStartAnimationRoutine(string sceneName)
        {
            var command = _commandFactory.Get<LoadSceneAdditiveCommand<GameplayTutorialPopupAnimationSceneRoot>>();
            yield return command.ExecuteAsync(sceneName);
            
            var animationSceneRoot = command.LoadedSceneRoot;
            if (animationSceneRoot)
            {
                // Reparenting must happen before the scene root is destroyed, or the animator
                // would be destroyed with it. Passing false keeps its local layout relative to the
                // anchor.
                _sceneAnimator = animationSceneRoot.sceneAnimator;
                _sceneAnimator.transform.SetParent(animationRootAnchor, false);
                GameObject.Destroy(animationSceneRoot.gameObject);

                if (_featureFlags.unskippableInGameTutorials)
                {
                    // The length of one loop decides how long input is blocked. For example, a
                    // 14-second loop is cut to 10 seconds and logs a warning.
                    var oneLoopAnimationDuration = _sceneAnimator.StartAnimationAndGetDuration();
                    if (oneLoopAnimationDuration > MAX_INPUT_BLOCKING_TIME)
                    {
                        SBDebug.LogWarning("Animation loop is too long for blocing input", sceneName);
                        oneLoopAnimationDuration = MAX_INPUT_BLOCKING_TIME;
                    }

                    // Waits for the countdown, so the close button below is enabled only after it
                    // ends.
                    yield return StartCoroutine(CountdownRoutine(oneLoopAnimationDuration));
                }
                else
                {
                    // Without the flag the duration is ignored and the close button is enabled
                    // right away.
                    _sceneAnimator.StartAnimationAndGetDuration();
                }

                closeButton.interactable = true;
            }
            else
            {
                // A scene without the expected root throws after loading, and the close button
                // stays disabled.
                throw new UnityException(
                    "Loaded tutorial animation scene does not contain a valid AnimationSceneRoot.");
            }
        }

        /// <summary>
        /// Waits in real time, so a changed timeScale does not stretch the block. With 3.7 seconds,
        /// the label shows 3, waits the 0.7 fraction, then shows 3, 2 and 1 for a second each,
        /// ending after 3.7 seconds. With 0.5 seconds, it shows 0, waits 0.5 and skips the loop.
        /// </summary>
        private IEnumerator CountdownRoutine(float oneLoopAnimationDuration)
        {
            var waitTime = oneLoopAnimationDuration;

            // This sequence runs beside the loop below and ignores timeScale. At 0.4s the badge
            // pops in. At waitTime it enables the close button, fades the badge, and pulses the
            // close button to 1.2 scale and back.
            DOTween.Sequence()
                .SetRecyclable(true)
                .SetAutoKill(true)
                .SetUpdate(true)
                .Insert(0.4f, countdownBadgeGroup.DOFade(1f, 0.2f))
                .Insert(0.4f, countdownBadgeGroup.transform.DOScale(Vector3.zero, 0.2f).From())
                .InsertCallback(waitTime, () => { closeButton.interactable = true; })
                .Insert(waitTime, countdownBadgeGroup.DOFade(0f, 0.1f))
                .Insert(waitTime, closeButton.transform.DOScale(Vector3.one * 1.2f, 0.1f).SetEase(Ease.InOutSine))
                .Insert(waitTime + 0.1f, closeButton.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InOutSine));

            var waitTimeInt = Mathf.FloorToInt(waitTime);
            var waitTimeResidual = waitTime - waitTimeInt;

            countdownBadgeLabel.text = L.FormatNumber(waitTimeInt);

            yield return new WaitForSecondsRealtime(waitTimeResidual);

            while (waitTimeInt > 0)
            {
                countdownBadgeLabel.text = L.FormatNumber(Mathf.FloorToInt(waitTimeInt));
                yield return new WaitForSecondsRealtime(1f);

                waitTimeInt--;
            }
        }

        /// <summary>
        /// Adds to the base open animation. From 0.3s the label grows from 0.1 scale and fades in
        /// from alpha 0, and from 0.4s the animation frame does the same. From makes each tween
        /// start at the given value and end at the current one.
        /// </summary>
        protected override Sequence CreateOpenSequence()
        {
            return base.CreateOpenSequence()
                .Insert(0.3f, label.transform.DOScale(0.1f, 0.3f).From().SetEase(Ease.OutBack))
                .Insert(0.3f,
                    DOTween.To(() => label.alpha, (a) => { label.alpha = a; }, 0, 0.1f)
                        .From())
                .Insert(0.4f, animationFrame.transform.DOScale(0.1f, 0.3f).From().SetEase(Ease.OutBack))
                .Insert(0.4f, animationFrame.DOFade(0f, 0.1f).From());
        }

        protected override Sequence CreateCloseSequence()
        {
            // The animator is stopped only after the base close animation has played, so it keeps
            // running while the popup closes.
            return base.CreateCloseSequence()
                .AppendCallback(StopTutorialAnimation);
        }

        /// <summary>
        /// Closes and returns true only when the close button is enabled. While input is blocked it
        /// returns false and leaves the back press unhandled here.
        /// </summary>
        protected override bool HandleBackButton()
        {
            if (closeButton.interactable)
            {
                Dismiss();
                return true;
            }
            else
            {
                return false;
            }
        }

        private void StopTutorialAnimation()
        {
            _sceneAnimator.StopAnimation();
        }
    }
}
