/*
 * Configure stores the node and its builders-dependent config, fills the builder counter and shows
 * either build or show-me. Both taps rely on those stored values. Building runs
 * BuildRoadblockCommand asynchronously and closes with a Built result holding the command's net
 * coins and resources only when it succeeds; otherwise the dialog stays open.
 */
using System.Collections;
using TMPro;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Opened on a tap on a roadblock that is not cleared yet: clears it once its builders are
    /// collected, otherwise shows where the missing builders are won.
    /// </summary>
    public class BuildRoadblockDialogRoot : BaseBuildDialogRoot
    {
        public Button closeButton;
        public Button buildButton;
        public Button showMeButton;
        public TextMeshProUGUI nameLabel;
        public BeaverCounterPanel beaverCounterPanel;

        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public CityModel _cityModel { private get; set; }
        [Inject]
        public IBuilderDescriptionsConfig _builderDescriptionsConfig { private get; set; }

        private NodePath _nodePath;
        private IBuildersDependentConfig _buildersDependentConfig;

        public override void OnPostConstruct()
        {
            closeButton.AddClickListener(HandleCloseButtonClicked);
            buildButton.AddClickListener(HandleBuildButtonClicked);
            // The lambda reads the stored config at tap time, so it names the builders this
            // roadblock needs.
            showMeButton.AddClickListener(() => Dismiss(BuildResult.ShowMeMissingBuilders(_buildersDependentConfig)));
        }

        public override void Configure(NodePath nodePath)
        {
            _nodePath = nodePath;
            _buildersDependentConfig = _cityModel.GetBuildersDependentNodeAt(nodePath);
            nameLabel.text = LocalizationHelpers.GetBuildingName(_cityModel, nodePath);
            int collectedBuilders = _cityModel.GetAmountOfBuildersCollectedForBuilding(nodePath);
            int requiredBuilders = _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);
            beaverCounterPanel.Configure(collectedBuilders, requiredBuilders, _builderDescriptionsConfig.GetDescriptionForType(_buildersDependentConfig.GetBuilderType()), _buildersDependentConfig);
            // Build shows once collected reaches required: 2 of 4 shows show-me, while 4 of 4
            // shows build.
            bool hasEnoughBuilders = collectedBuilders >= requiredBuilders;
            buildButton.gameObject.SetActive(hasEnoughBuilders);
            showMeButton.gameObject.SetActive(!hasEnoughBuilders);
        }

        private void HandleBuildButtonClicked()
        {
            StartCoroutine(BuildRoutine());
        }

        private IEnumerator BuildRoutine()
        {
            BuildRoadblockCommand command = _commandFactory.Get<BuildRoadblockCommand>();
            // This waits for the command to finish before checking whether it succeeded.
            yield return command.ExecuteAsync(_nodePath);
            if (command.WasSuccessful)
            {
                Dismiss(BuildResult.Built(command.netCoins, command.netResources));
            }
        }
    }
}
