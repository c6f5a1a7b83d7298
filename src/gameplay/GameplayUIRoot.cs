/*
 * Wires the gameplay UI scene to GameplayUISignals. Boost buttons are shown according to the
 * player's unlock state and forward presses as fromUI signals. toUI signals unlock buttons and
 * update the objective label. OnPostConstruct reads the injected signals and user data, so both
 * must be set before it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Root of the gameplay UI scene: objective, gathered resources, boost and pause buttons.
    /// </summary>
    public class GameplayUIRoot : SceneRoot
    {
        public Camera uiCamera;
        public Button removeHingeBoostButton;
        public Button fireballBoostButton;
        public Button bombRushBoostButton;
        public Text objectiveProgressLabel;

        [Inject] public GameplayUISignals _gameplayUISignals { private get; set; }
        [Inject] public UserDataModel _userDataModel { private get; set; }

        /// <summary>
        /// A boost's button shows once its feature is unlocked, and a press goes to the play state.
        /// </summary>
        public override void OnPostConstruct()
        {
            base.OnPostConstruct();
            foreach (BoostType boostType in new[] { BoostType.RemoveHinge, BoostType.Fireball, BoostType.BombRush })
            {
                // A per-iteration copy, so each click lambda captures its own boost type.
                BoostType type = boostType;
                Button button = GetBoostButton(type);
                button.gameObject.SetActive(_userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.GetFeatureForBoost(type)));
                button.onClick.AddListener(() => _gameplayUISignals.fromUI.boostButtonPressed.Dispatch(type));
            }
            // This only shows the button; its click listener was already added in the loop above.
            _gameplayUISignals.toUI.unlockBoostButton.AddListener(type => GetBoostButton(type).gameObject.SetActive(true));
            _gameplayUISignals.toUI.updateObjectiveProgress.AddListener(HandleUpdateObjectiveProgress);
        }

        private void HandleUpdateObjectiveProgress(ObjectiveType objectiveType, int progress, int goal)
        {
            // Progress 3 with goal 10 shows as 3/10; the objective type is not used.
            objectiveProgressLabel.text = progress + "/" + goal;
        }

        public RectTransform GetBoostButtonRectTransform(BoostType boostType)
        {
            // Throws InvalidCastException if the button's transform is not a RectTransform.
            return (RectTransform)GetBoostButton(boostType).transform;
        }

        private Button GetBoostButton(BoostType boostType)
        {
            switch (boostType)
            {
                case BoostType.Fireball:
                    return fireballBoostButton;
                case BoostType.BombRush:
                    return bombRushBoostButton;
                // Any type other than Fireball or BombRush, RemoveHinge included, falls back to
                // the remove-hinge button.
                default:
                    return removeHingeBoostButton;
            }
        }
    }
}
