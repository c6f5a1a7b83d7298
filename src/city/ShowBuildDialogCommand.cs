/*
 * Runs a build dialog of the given root type and reacts to the BuildResult it returns.
 * ExecuteAsync starts Run and returns its coroutine, so a caller can wait for the whole flow,
 * animations and follow-up commands included. A null result ends the flow with nothing done.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Opens a build dialog for a building and acts on its BuildResult: a build plays the
    /// construction, refreshes the map and counts what changed into the resource bar; a show-me
    /// result opens the recommended level.
    /// </summary>
    public class ShowBuildDialogCommand<TDialogRoot> : BaseAsyncCommand where TDialogRoot : BaseBuildDialogRoot
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public CityModel _cityModel { private get; set; }
        [Inject] public ICityEngine _cityEngine { private get; set; }
        [Inject] public AuxEnginesHolder _auxEnginesHolder { private get; set; }

        public Coroutine ExecuteAsync(NodePath nodePath)
        {
            return StartCoroutine(Run(nodePath));
        }

        private IEnumerator Run(NodePath nodePath)
        {
            // Generic over the root type, so every build dialog deriving from BaseBuildDialogRoot
            // shares this flow; the lambda passes the node path to the root's Configure.
            var dialogCommand = _commandFactory.Get<ShowModalDialogCommand<TDialogRoot, BaseBuildDialogRoot.BuildResult>>();
            yield return dialogCommand.ExecuteAsync(root => root.Configure(nodePath));
            BaseBuildDialogRoot.BuildResult result = dialogCommand.UserAction;
            if (result == null)
            {
                yield break;
            }

            // Result types not listed below end the flow with nothing done.
            switch (result.type)
            {
                case BaseBuildDialogRoot.BuildResult.Type.Built:
                    // The construction animation finishes before UpdateCity, so the map shows the
                    // built state only after it has played.
                    yield return _cityEngine.PlayBuildingConstructionAnimation(nodePath);
                    _cityEngine.UpdateCity(_cityModel);
                    // The count-up starts from the centre of the building's screen rect; a default
                    // value stands where a daily challenge item would go.
                    Vector2 origin = _cityEngine.ScreenRectOfBuildingNode(nodePath).center;
                    IResourceBarEngine resourceBar = _auxEnginesHolder.resourceBarEngine;
                    yield return resourceBar.CountUpCoinsResourcesAndDailyChallengeItem(result.netCoins, result.netResources, default(GameplayResultsParameters.DailyChallengeItem), origin);
                    // Boosts are counted only after coins and resources have finished, and skipped
                    // when the list is null or empty.
                    if (result.boosts != null && result.boosts.Count > 0)
                    {
                        yield return resourceBar.CountUpBoosts(result.boosts, origin);
                    }
                    break;
                case BaseBuildDialogRoot.BuildResult.Type.Upgraded:
                    // An upgrade only redraws the map, with no animation or count-up.
                    _cityEngine.UpdateCity(_cityModel);
                    break;
                case BaseBuildDialogRoot.BuildResult.Type.ShowMeMissingResources:
                    // Both show-me cases tag tracking with the building's type name and identifier
                    // from the city model.
                    yield return _commandFactory.Get<OpenRecommendedLevelForMissingResourcesCommand>().ExecuteAsync(result.missingResourceTypes, CreateShowMeTrackingData(nodePath));
                    break;
                case BaseBuildDialogRoot.BuildResult.Type.ShowMeMissingBuilders:
                    yield return _commandFactory.Get<OpenRecommendedLevelForMissingBuildersCommand>().ExecuteAsync(result.missingBuildersConfig, CreateShowMeTrackingData(nodePath));
                    break;
            }
        }

        private ShowMeButtonFlowTrackingData CreateShowMeTrackingData(NodePath nodePath)
        {
            return new ShowMeButtonFlowTrackingData(_cityModel.GetBuildingType(nodePath).ToString(), _cityModel.GetBuildingIdentifier(nodePath));
        }
    }
}
