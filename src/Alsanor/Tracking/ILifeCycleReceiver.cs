/*
 * Mirrors Unity's Awake, Start, Update and OnApplicationPause as an interface, so an object can
 * receive them by forwarding. Update takes the frame time as an argument.
 */
namespace Alsanor.Tracking
{
    public interface ILifeCycleReceiver
    {
        void Awake();
        void Start();
        void Update(float deltaTime);
        void OnApplicationPause(bool paused);
    }
}
