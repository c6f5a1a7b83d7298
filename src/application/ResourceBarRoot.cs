/*
 * Scene root that connects the resource bar panel and the daily challenge panel to the injected
 * city and user data, and offers count-up animations through IResourceBarEngine. OnPostConstruct
 * gives the panel its getters, sets the camera depth and subscribes to the daily challenge tick
 * and time-up signals. Each CountUp method starts a coroutine on this object and returns it, so
 * callers can wait on it. A daily challenge item first flies in through the flying icon engine,
 * and the panel is refreshed after it lands.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The resource bar scene over the city: resources, coins, boosts and the daily challenge panel,
    /// counted up when rewards fly in.
    /// </summary>
    public class ResourceBarRoot : SceneRoot, IResourceBarEngine
    {
        public Camera uiCamera;
        public ResourceBarPanel resourceBarPanel;
        public DailyChallengePanel dailyChallengePanel;

        /// <summary>
        /// Duration in seconds for every count-up started here.
        /// </summary>
        private const float COUNT_UP_DURATION = 1f;

        [Inject]
        public city.CityModel _cityModel { private get; set; }

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public AuxEnginesHolder _auxEnginesHolder { private get; set; }

        /// <summary>
        /// Reads injected members, so this must run after injection. The panel gets getters rather
        /// than amounts, so it reads current values on each refresh.
        /// </summary>
        public override void OnPostConstruct()
        {
            uiCamera.depth = city.UICameraDepthHelper.GetUICameraDepthViaSceneRoot(this);
            resourceBarPanel.Setup(_cityModel.GetResources, _userDataModel.GetInventory().GetCoins);
            _citySignals.dailyChallengeSignals.tickDailyChallenge.AddListener(dailyChallengePanel.UpdateTimer);
            _citySignals.dailyChallengeSignals.timeUpDailyChallenge.AddListener(HandleDailyChallengeTimeUp);
            dailyChallengePanel.detailsButtonPressedSignal.AddListener(HandleDailyChallengeDetailsPressed);
            RefreshDailyChallengePanel();
        }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public ConfigService _configService { private get; set; }

        [Inject]
        public IDailyChallengeItemDescriptionsConfig _dailyChallengeItemDescriptions { private get; set; }

        [Inject]
        public city.CitySignals _citySignals { private get; set; }

        /// <summary>
        /// Unsubscribes from the city signals so they stop calling into this scene root once it is
        /// destroyed.
        /// </summary>
        public void OnDestroy()
        {
            _citySignals.dailyChallengeSignals.tickDailyChallenge.RemoveListener(dailyChallengePanel.UpdateTimer);
            _citySignals.dailyChallengeSignals.timeUpDailyChallenge.RemoveListener(HandleDailyChallengeTimeUp);
        }

        /// <summary>
        /// An expired challenge leaves the bar until the next one is set up.
        /// </summary>
        private void HandleDailyChallengeTimeUp(string uuid)
        {
            dailyChallengePanel.gameObject.SetActive(false);
        }

        private void HandleDailyChallengeDetailsPressed()
        {
            // The command is started without waiting, so the handler returns at once.
            _commandFactory.Get<city.ShowDailyChallengeProgressCommand>().ExecuteAsync();
        }

        public void FreezeDisplayAmountLabels()
        {
            resourceBarPanel.SetFrozen(true);
        }

        public void UnfreezeDisplayAmountLabels()
        {
            resourceBarPanel.SetFrozen(false);
        }

        public void RefreshDailyChallengePanel()
        {
            // The model and config are read afresh on every call, so calling again picks up
            // changes in either.
            dailyChallengePanel.Setup(_userDataModel.GetInventory().GetDailyChallengeModel(), _configService.GetConfig<DailyChallengeConfig>(),
                _dailyChallengeItemDescriptions, uiCamera);
        }

        public Coroutine CountUpResources(ResourceCollection collection, Vector2 origin)
        {
            // Coins are passed as 0, so only the resource labels count up.
            return StartCoroutine(resourceBarPanel.CountUp(0, collection, COUNT_UP_DURATION));
        }

        public Coroutine CountUpDailyChallengeItem(GameplayResultsParameters.DailyChallengeItem dailyChallengeItem, Vector2 origin)
        {
            return StartCoroutine(CountUpDailyChallengeItemRoutine(dailyChallengeItem, origin));
        }

        /// <summary>
        /// The item flies from the origin to the panel's icon; the panel's count then shows the
        /// cleared level.
        /// </summary>
        private IEnumerator CountUpDailyChallengeItemRoutine(GameplayResultsParameters.DailyChallengeItem dailyChallengeItem, Vector2 origin)
        {
            yield return _auxEnginesHolder.flyingIconOverlayEngine.AnimateDailyChallengeItem(dailyChallengeItem, origin, dailyChallengePanel.GetItemLocation());
            RefreshDailyChallengePanel();
        }

        public Coroutine CountUpCoins(int amount, Vector2 origin)
        {
            // An empty collection leaves the resource labels as they are while the coins count up.
            return StartCoroutine(resourceBarPanel.CountUp(amount, new ResourceCollection(), COUNT_UP_DURATION));
        }

        public Coroutine CountUpBoosts(List<Boost> boosts, Vector2 origin)
        {
            return StartCoroutine(CountUpBoostsRoutine(boosts, origin));
        }

        private IEnumerator CountUpBoostsRoutine(List<Boost> boosts, Vector2 origin)
        {
            // WaitForCompletion turns the DOTween sequence into a yield instruction, so the
            // coroutine ends when the boosts finish flying.
            yield return _auxEnginesHolder.flyingIconOverlayEngine.AnimateBoostsSequence(boosts, origin).WaitForCompletion();
        }

        public Coroutine CountUpCoinsResourcesAndDailyChallengeItem(int coinAmount, ResourceCollection resourceCollection,
            GameplayResultsParameters.DailyChallengeItem dailyChallengeItem, Vector2 origin)
        {
            return StartCoroutine(CountUpCoinsResourcesAndDailyChallengeItemRoutine(coinAmount, resourceCollection, dailyChallengeItem, origin));
        }

        private IEnumerator CountUpCoinsResourcesAndDailyChallengeItemRoutine(int coinAmount, ResourceCollection resourceCollection,
            GameplayResultsParameters.DailyChallengeItem dailyChallengeItem, Vector2 origin)
        {
            if (dailyChallengeItem.wasItemFound)
            {
                // Started without waiting, so the item's flight runs alongside the coin and
                // resource count-up below.
                CountUpDailyChallengeItem(dailyChallengeItem, origin);
            }
            // Yielding the enumerator runs the count-up as a nested coroutine. A null collection
            // is replaced with an empty one because CountUp iterates it.
            yield return resourceBarPanel.CountUp(coinAmount, resourceCollection ?? new ResourceCollection(), COUNT_UP_DURATION);
        }

        public Camera GetCamera()
        {
            return uiCamera;
        }

        public DailyChallengePanel GetDailyChallengePanel()
        {
            return dailyChallengePanel;
        }

        public ResourceBarPanel GetResourceBarPanel()
        {
            return resourceBarPanel;
        }
    }
}
