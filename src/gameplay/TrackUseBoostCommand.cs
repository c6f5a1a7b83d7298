/*
 * Builds a tracking dictionary from the current level's tier path, the boost's name and the
 * inventory amount of that boost, and sends it to the tracking service.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
    public class TrackUseBoostCommand : BaseNoAllocCommand
    {
        [Inject]
        public ITrackingService _trackingService { private get; set; }

        [Inject]
        public LevelModel _levelModel { private get; set; }

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        public void Execute(BoostType boostType)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            _levelModel.gameplayParameters.tierPath.AddParametersToTrackingCall(data);
            data[TrackingConstants.UseBoost.BOOST_TYPE] = boostType.ToString();
            // The amount is read when this runs, so whether it counts the boost just used depends
            // on whether the inventory was lowered first.
            data[TrackingConstants.UseBoost.BOOSTS_LEFT] = _userDataModel.inventory.GetBoostAmount(boostType);
            _trackingService.TrackUseBoost(data);
        }
    }
}
