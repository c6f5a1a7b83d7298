/*
 * Owns the pigeon house visuals and the single pigeon character that all houses share. CreateHouse
 * places a house on the hex grid, links it to its data, and either joins or hides each of the five
 * ropes. DestroyHouse shakes and shrinks a house before unlinking and destroying it. The pigeon
 * first receives its Spine character through SetupCharacter, then moves between house anchors with
 * the fly methods. Its throw event is forwarded as ThrowHingeSignal, carrying its world position.
 * The methods that return a Coroutine let callers wait for their animation to end.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Creates the pigeon houses on their support bubbles and plays the pigeon's flights.
    /// </summary>
    public class PigeonHouseEngine : BaseEngine, IPigeonHouseEngine
    {
        private const float FLY_DURATION = 1f;
        private const float HOUSE_DESTROY_DURATION = 0.4f;
        private const float FLY_OUT_HEIGHT = 25f;

        public PigeonHouseBehaviour housePrefab;
        public PigeonHouseCharacterBehaviour pigeonCharacter;

        [Inject] public HexGrid _hexGrid { private get; set; }

        public Signal<Vector2> ThrowHingeSignal { get; private set; }

        public PigeonHouseEngine()
        {
            // Created at construction, so the signal already exists before Awake and before any
            // listener subscribes.
            ThrowHingeSignal = new Signal<Vector2>();
        }

        private void Awake()
        {
            // Relays the character's throw event outward, with the pigeon's position at that
            // moment.
            pigeonCharacter.pigeonThrowsHingeSignal.AddListener(() =>
            {
                Debug.Log("Pigeon throws a hinge from " + pigeonCharacter.transform.position);
                ThrowHingeSignal.Dispatch(pigeonCharacter.transform.position);
            });
        }

        public void SetupCharacter(SpineCharacterWrapper character)
        {
            pigeonCharacter.SetupWithSpineCharacter(character);
        }

        public void CreateHouse(PigeonHouseData house, int gridX, int gridY)
        {
            PigeonHouseBehaviour behaviour = Instantiate(housePrefab, transform);
            // The grid coordinates become the world position of that hex cell.
            behaviour.transform.position = _hexGrid.ToWorldPosition(new IntVector2(gridX, gridY));
            AttachBehaviourToData(house, behaviour);
            // Slot index i is cast back to its position enum value. A filled slot is joined to its
            // bubble's grid node behaviour; an empty slot has its rope hidden.
            for (int i = 0; i < house.connectedBubbles.Length; i++)
            {
                BubbleData bubble = house.connectedBubbles[i];
                if (bubble != null)
                {
                    behaviour.ConnectTo((PigeonHouseBubblePosition)i, GetBehaviourFromData<GridNodeBehaviour>(bubble.GridNodeData));
                }
                else
                {
                    behaviour.visualBehaviour.SetRopeVisible((PigeonHouseBubblePosition)i, false);
                }
            }
        }

        public Vector2 GetHousePosition(PigeonHouseData house)
        {
            return GetBehaviourFromData<PigeonHouseBehaviour>(house).transform.position;
        }

        public Coroutine DestroyHouse(PigeonHouseData house)
        {
            return StartCoroutine(DestroyHouseRoutine(house));
        }

        private IEnumerator DestroyHouseRoutine(PigeonHouseData house)
        {
            PigeonHouseBehaviour behaviour = GetBehaviourFromData<PigeonHouseBehaviour>(house);
            behaviour.visualBehaviour.PlayShake();
            // Unlinking and destroying wait until the shrink ends, so the behaviour can still be
            // looked up from the data during the animation.
            yield return behaviour.transform.DOScale(0f, HOUSE_DESTROY_DURATION).WaitForCompletion();
            DetachDataBehaviour<PigeonHouseData, PigeonHouseBehaviour>(house);
            Destroy(behaviour.gameObject);
        }

        public void DestroyJoints(PigeonHouseData house, PigeonHouseBubblePosition position)
        {
            GetBehaviourFromData<PigeonHouseBehaviour>(house).DisconnectFrom(position);
        }

        public void ActivatePigeonIdleAnimations(PigeonHouseData house)
        {
            // Snaps the pigeon to the house's characterAnchor before starting the idle animations.
            pigeonCharacter.transform.position = GetBehaviourFromData<PigeonHouseBehaviour>(house).characterAnchor.position;
            pigeonCharacter.PlayIdleAnimations();
        }

        public Coroutine FlyPigeonToNextHouse(PigeonHouseData house)
        {
            pigeonCharacter.PlayFly();
            return StartCoroutine(FlyRoutine(GetBehaviourFromData<PigeonHouseBehaviour>(house).characterAnchor.position));
        }

        public void FlyPigeonOutOfTheScreen()
        {
            pigeonCharacter.PlayFly();
            // Flies FLY_OUT_HEIGHT units straight up from the pigeon's current position. No
            // coroutine is returned, so callers cannot wait for the flight.
            StartCoroutine(FlyRoutine(pigeonCharacter.transform.position + Vector3.up * FLY_OUT_HEIGHT));
        }

        private IEnumerator FlyRoutine(Vector3 target)
        {
            yield return pigeonCharacter.transform.DOMove(target, FLY_DURATION).WaitForCompletion();
        }

        public void PlayThrowHingeAnimation(bool isThrowingLeft)
        {
            Vector3 scale = pigeonCharacter.transform.localScale;
            // Sets the sign of x from the throw side while keeping its magnitude, so repeated
            // calls give the same facing instead of toggling it; y and z are unchanged.
            pigeonCharacter.transform.localScale = new Vector3(Mathf.Abs(scale.x) * (isThrowingLeft ? -1f : 1f), scale.y, scale.z);
            pigeonCharacter.PlayThrowAnimation();
        }
    }
}
