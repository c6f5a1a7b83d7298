/*
 * Wraps a city transaction in a coroutine that records the coins and city resources before it,
 * runs the subclass's transaction, and on success works out the net change, sends it with the
 * tracking data and saves user data. Subclasses supply the transaction name and the
 * ExecuteTransactionAsync body. They may also add entries to _trackingData before the transaction
 * through AddTrackingParametersBeforeTransaction. A subclass sets WasSuccessful to false to skip
 * the net calculation, the tracking and the save. ExecuteAsync is the entry point and resets the
 * success flag on every run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.city
{
    public abstract class BaseCityTransactionAsyncCommand : BaseAsyncCommand
    {
        [Inject] public CommandFactory _commandFactory { protected get; set; }
        [Inject] public ITrackingService _trackingService { private get; set; }

        [Inject] public CityModel _cityModel { protected get; set; }
        [Inject] public UserDataModel _userDataModel { protected get; set; }

        /// <summary>
        /// netCoins and netResources are filled only after a successful run; boosts is sent as it
        /// stands, so subclasses must add to it before the run ends.
        /// </summary>
        public int netCoins;
        public ResourceCollection netResources;
        public List<Boost> boosts = new List<Boost>();
        public bool WasSuccessful { get; protected set; }

        /// <summary>
        /// Filled both before the transaction (subclass hook and the city model's ModifyCity) and
        /// after it, then sent as one tracking event.
        /// </summary>
        protected Dictionary<string, object> _trackingData = new Dictionary<string, object>();

        protected BaseCityTransactionAsyncCommand()
        {
        }

        public Coroutine ExecuteAsync(NodePath nodePath)
        {
            // Starts as successful on every run, so a reused command does not carry over an
            // earlier failure; only the subclass body can turn it false.
            WasSuccessful = true;
            return StartCoroutine(Run(nodePath));
        }

        private IEnumerator Run(NodePath nodePath)
        {
            string transactionName = GetTransactionNameForTracking();
            SBDebug.AddBreadcrumb("City " + transactionName + " " + nodePath);

            // Snapshots are taken before the subclass hook and the transaction run, so any coin
            // spend inside the transaction shows up in the net values.
            int coinsBefore = _userDataModel.GetInventory().GetCoins();
            ResourceCollection resourcesBefore = _cityModel.GetResources();

            AddTrackingParametersBeforeTransaction(nodePath);

            yield return StartCoroutine(ExecuteTransactionAsync(nodePath));

            if (WasSuccessful)
            {
                int coinsAfter = _userDataModel.GetInventory().GetCoins();
                ResourceCollection resourcesAfter = _cityModel.GetResources();
                // Example: 120 coins before and 70 after give netCoins -50, a spend.
                netCoins = coinsAfter - coinsBefore;
                // Copies the after state and subtracts the before state, so each resource holds
                // after minus before.
                netResources = new ResourceCollection(resourcesAfter);
                netResources.SubtractCollection(resourcesBefore);

                // These keys are written after the transaction, so they replace any same-named
                // entries that a subclass or the transaction put in earlier.
                _trackingData["loc"] = nodePath.ToString();
                _trackingData["ta"] = transactionName;
                _trackingData["bldg_id"] = _cityModel.GetBuildingIdentifier(nodePath);
                TrackingService.AddNetCoinsToParameters(netCoins, _trackingData);
                TrackingService.AddNetResourcesToParameters(netResources, _trackingData);
                TrackingService.AddNetBoostsToParameters(boosts, _trackingData);

                _trackingService.TrackCityTransaction(_trackingData);

                // Saving happens only on success; a failed transaction leaves user data unsaved
                // here.
                _commandFactory.Get<SaveUserDataCommand>().Execute();
            }
        }

        protected abstract string GetTransactionNameForTracking();

        protected abstract System.Collections.IEnumerator ExecuteTransactionAsync(NodePath nodePath);

        /// <summary>
        /// Default adds nothing; overrides run before the snapshot-to-transaction gap closes, so
        /// they see the city state before the change.
        /// </summary>
        protected virtual void AddTrackingParametersBeforeTransaction(NodePath nodePath)
        {
        }
    }
}
