/*
 * Listens for the social identity service's conflict-resolution event for as long as the
 * controller lives. When resolution finishes and the service asks for a user data sync, it
 * dispatches the load-city signal with null. The handler is added in OnPostConstruct and removed
 * in OnDeconstruct, so it stops firing once the controller is torn down.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class IdentityChangeListenerController : BaseCommandController
    {

        [Inject]
        public ApplicationSignals _applicationSignals { private get; set; }

        [Inject]
        public ISocialIdentityService _socialIdentityService { private get; set; }

        protected override void OnPostConstruct()
        {
            _socialIdentityService.ConflictResolutionComplete.AddListener(HandleIdentityConflictResolution);
        }

        protected override void OnDeconstruct()
        {
            _socialIdentityService.ConflictResolutionComplete.RemoveListener(HandleIdentityConflictResolution);
        }

        private void HandleIdentityConflictResolution()
        {
            // Without the sync request, finishing resolution does nothing here.
            if (_socialIdentityService.ShouldTrySyncUserData)
            {
                _applicationSignals.loadCitySignal.Dispatch(null);
            }
        }
    }
}
