/*
 * Scene component that receives config, tracking and payment services by injection, so static code
 * with no injector, such as ApplicationController.Reset, can reach them through FindInstance.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public class ApplicationServicesHolder : MonoBehaviour
    {
        [Inject]
        public ConfigService ConfigService { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public IPaymentService PaymentService { get; set; }

        public static ApplicationServicesHolder FindInstance()
        {
            return FindObjectOfType<ApplicationServicesHolder>();
        }
    }
}
