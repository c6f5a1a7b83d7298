/*
 * Creates and destroys bouncers, string bouncers and the connections between them. Each create
 * takes a VO or data object, and each destroy takes the matching data. Reactive bouncers also
 * expose a radius, a pulse animation, a culling check against a y threshold supplied by the
 * caller, and OnReactiveBouncerActivate.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IBouncersEngine : IBaseEngine
    {
        void CreateBouncer(BouncersEngine.CreateBouncerVO bouncer);
        void CreateStringBouncer(BouncersEngine.CreateStringBouncerVO bouncer);
        /// <summary>
        /// Connections are created and destroyed separately from the string bouncers they join.
        /// </summary>
        void CreateStringBouncerConnection(StringBouncerConnectionData stringBouncerConnection);

        void DestroyBouncer(BouncerData bouncerData);
        void DestroyStringBouncer(StringBouncerData stringBouncerData);
        void DestroyStringBouncerConnection(StringBouncerConnectionData stringBouncerConnectionData);

        Vector3 GetBouncerPosition(BouncerData bouncerData);

        float GetRadiusOfReactiveBouncer(BouncerData bouncerData);
        void StartReactiveBouncerPulseAnimation(BouncerData bouncerData);

        bool IsReactiveBouncerCulled(BouncerData bouncerData, float cullingYThreshold);

        Signal<BouncerData> OnReactiveBouncerActivate { get; }
    }
}
