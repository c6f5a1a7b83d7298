/*
 * Creates the objective balloon and turns its behaviour's events into engine-level signals. Setup
 * instantiates the prefab under this engine, links it to its data and subscribes to the
 * behaviour's four signals, each handler simply re-dispatching with the data. Other members look
 * the behaviour up from the data, or use the most recently set-up balloon, to play effects, pin
 * height, read position and push the balloon.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveBalloonEngine : BaseEngine, IObjectiveBalloonEngine
    {
        public struct SetupBalloonVO
        {
            public ObjectiveBalloonData balloonData;
            public TransformConfig transformConfig;
        }

        public GameObject balloonPrefab;

        /// <summary>
        /// Holds only the last balloon passed to Setup; the position query without arguments and
        /// ApplyForceToObjectiveBalloonInArea act on it.
        /// </summary>
        private ObjectiveBalloonBehaviour _balloon;

        public Signal<BubbleData, ObjectiveBalloonData> BubblePassedBalloon { get; private set; }
        public Signal<IronBubbleData, ObjectiveBalloonData> IronBubblePassedBalloon { get; private set; }
        public Signal<StickyBubbleData, ObjectiveBalloonData> StickyBubblePassedBalloon { get; private set; }
        public Signal<ObjectiveBalloonData, float> BalloonReachedNewHeight { get; private set; }

        /// <summary>
        /// The signals are created here, so controllers can subscribe before Setup runs.
        /// </summary>
        public ObjectiveBalloonEngine()
        {
            BubblePassedBalloon = new Signal<BubbleData, ObjectiveBalloonData>();
            IronBubblePassedBalloon = new Signal<IronBubbleData, ObjectiveBalloonData>();
            StickyBubblePassedBalloon = new Signal<StickyBubbleData, ObjectiveBalloonData>();
            BalloonReachedNewHeight = new Signal<ObjectiveBalloonData, float>();
        }

        public void ShowSideFlameEffect(ObjectiveBalloonData balloonData)
        {
            var sideFlameBehaviour = GetBehaviourFromData<ObjectiveBalloonBehaviour>(balloonData);
            sideFlameBehaviour.PlaySideFlameEffect();
        }

        public void Setup(SetupBalloonVO balloonVo)
        {
            var balloonData = balloonVo.balloonData;
            // The configured position is applied as a local position after parenting, so it is
            // relative to this engine's transform.
            var balloonPos = balloonVo.transformConfig.pos.ToVector3();
            var balloonGo = Instantiate(balloonPrefab);
            balloonGo.transform.parent = transform;
            balloonGo.transform.localPosition = balloonPos;
            // The prefab must carry an ObjectiveBalloonBehaviour on its root object.
            var balloonBehaviour = balloonGo.GetComponent<ObjectiveBalloonBehaviour>();
            AttachBehaviourToData(balloonData, balloonBehaviour);
            _balloon = balloonBehaviour;
            balloonBehaviour.bubbleEntersBottomSensorSignal.AddListener(HandleBubbleEntersBalloonBottomSensor);
            balloonBehaviour.ironBubbleEnterBottomSensorSignal.AddListener(HandleIronBubbleEntersBalloonBottomSensor);
            balloonBehaviour.stickyBubbleEnterBottomSensorSignal.AddListener(HandleStickyBubbleEntersBalloonBottomSensor);
            balloonBehaviour.balloonReachedNewHeightSignal.AddListener(HandleBalloonReachedNewHeight);
        }

        public void EscapeLevelBottom(ObjectiveBalloonData objectiveBalloon)
        {
            var objectiveBalloonBehaviour = GetBehaviourFromData<ObjectiveBalloonBehaviour>(objectiveBalloon);
            objectiveBalloonBehaviour.KeepCurrentHeightAtAnyCost();
        }

        public Vector3 GetBalloonPosition(ObjectiveBalloonData objectiveBalloonData)
        {
            var objectiveBalloonBehaviour =
                GetBehaviourFromData<ObjectiveBalloonBehaviour>(objectiveBalloonData);
            // Returns the local position, relative to this engine, while the overload below
            // returns the world position.
            return objectiveBalloonBehaviour.transform.localPosition;
        }

        public Vector3 GetBalloonPosition()
        {
            return _balloon.transform.position;
        }

        private void HandleBubbleEntersBalloonBottomSensor(BubbleData bubbleData, ObjectiveBalloonData balloonData)
        {
            BubblePassedBalloon.Dispatch(bubbleData, balloonData);
        }

        private void HandleIronBubbleEntersBalloonBottomSensor(IronBubbleData ironBubbleData,
            ObjectiveBalloonData balloonData)
        {
            IronBubblePassedBalloon.Dispatch(ironBubbleData, balloonData);
        }

        private void HandleStickyBubbleEntersBalloonBottomSensor(StickyBubbleData stickyBubbleData,
            ObjectiveBalloonData balloonData)
        {
            StickyBubblePassedBalloon.Dispatch(stickyBubbleData, balloonData);
        }

        private void HandleBalloonReachedNewHeight(ObjectiveBalloonBehaviour balloon, float height)
        {
            // Converts the behaviour to its data, so listeners receive data as they do from the
            // other engine signals.
            BalloonReachedNewHeight.Dispatch(balloon.data, height);
        }

        public void ApplyForceToObjectiveBalloonInArea(CircularAreaVO circle, Vector2 force)
        {
            var balloonRadius = _balloon.circleCollider.radius;
            var balloonPos = (Vector2)_balloon.transform.position;
            var distance = (circle.center - balloonPos).magnitude;
            // Circles overlap when the centre distance is at most the sum of radii; for example, a
            // circle of radius 2 at (0,0) and a balloon of radius 0.5 at (2.4,0) give 2.4 ≤ 2.5,
            // so the impulse is applied.
            if (distance <= circle.radius + balloonRadius)
            {
                // Impulse mode applies the whole force at once, unlike the continuous force the
                // behaviour adds each fixed step.
                _balloon.topBalloonRigidBody.AddForce(force, ForceMode2D.Impulse);
            }
        }
    }
}
