/*
 * Builds DOTween sequences that fly copies of one image prefab across the overlay. Each copy is
 * created under the prefab's parent and destroyed by a callback at the end of its own part of the
 * timeline. All sequences use SetUpdate(true), so they run on unscaled time and keep moving when
 * timeScale is 0. The methods that return a Coroutine wrap their sequence in WaitForSequence, so
 * callers can yield until the flight is over. Sprites come from the injected resource, boost and
 * daily challenge item configs.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Overlay scene that flies icons (resources, coins, boosts, objective items) across the
    /// screen.
    /// </summary>
    public class FlyingIconOverlayRoot : SceneRoot, IFlyingIconOverlayEngine
    {
        /// <summary>
        /// CurveFly reuses the arc flight; RotatingFly moves in a straight line while turning.
        /// </summary>
        public enum SingleIconAnimationType
        {
            CurveFly,
            RotatingFly
        }

        [Inject]
        public IResourceDescriptionConfig _resourceDescriptions { private get; set; }

        /// <summary>
        /// Each resource with an amount flies its icons from the origin to its own target, all at once.
        /// </summary>
        public Sequence AnimateResourcesSequence(ResourceCollection collection, Vector2 from,
            Dictionary<Resource.Type, Vector2> resourceToPosition, bool noBounce = false)
        {
            // Every resource flight is inserted at time 0, so they run side by side and the
            // sequence lasts as long as the longest one.
            Sequence sequence = DOTween.Sequence().SetUpdate(true);
            foreach (Resource resource in collection)
            {
                // Resources with no positive amount or with no target position are skipped.
                if (resource.amount > 0 && resourceToPosition.ContainsKey(resource.type))
                {
                    sequence.Insert(0f, AnimateCurveFlyingIconsSequence(resource.amount, from, resourceToPosition[resource.type],
                        _resourceDescriptions.GetDescriptionForType(resource.type).icon, noBounce));
                }
            }
            return sequence;
        }

        /// <summary>
        /// With ten icons, the last one starts at 0.72 s, lands at 1.32 s and finishes its bounce
        /// at 1.47 s.
        /// </summary>
        private const int MAX_CURVE_FLYING_ICONS = 10;
        private const float CURVE_FLYING_ICON_INTERVAL = 0.08f;
        private const float CURVE_FLIGHT_DURATION = 0.6f;
        private const float LANDING_BOUNCE_DURATION = 0.15f;

        public Image curveFlyingIconPrefab;
        public ParticleSystem landingParticles;

        /// <summary>
        /// Flies one icon per unit of amount, at most ten, one after the other along an arc between
        /// two screen points. Each icon bounces where it lands unless noBounce, and is removed
        /// then; withParticles plays the landing particles there.
        /// </summary>
        public Sequence AnimateCurveFlyingIconsSequence(int amount, Vector2 from, Vector2 to, Sprite sprite,
            bool noBounce = false, bool withParticles = false)
        {
            Sequence sequence = DOTween.Sequence().SetUpdate(true);
            // An amount of 0 or less still flies one icon, and an amount of 25 flies ten.
            int iconCount = Mathf.Clamp(amount, 1, MAX_CURVE_FLYING_ICONS);
            // The arc bends sideways by a quarter of the distance.
            Vector2 control = (from + to) * 0.5f + new Vector2(from.y - to.y, to.x - from.x) * 0.25f;
            for (int i = 0; i < iconCount; i++)
            {
                // The copy shares the prefab's parent canvas, and the prefab stays untouched as
                // the template.
                Image icon = Instantiate(curveFlyingIconPrefab, curveFlyingIconPrefab.transform.parent);
                icon.sprite = sprite;
                icon.transform.position = from;
                icon.gameObject.SetActive(true);
                // Each pass of the loop gets its own progress and icon, so every tween's closure
                // moves only its own copy.
                float progress = 0f;
                float startTime = i * CURVE_FLYING_ICON_INTERVAL;
                sequence.Insert(startTime, DOTween.To(() => progress, value =>
                {
                    progress = value;
                    float rest = 1f - value;
                    // This is a quadratic Bézier curve through the control point. From (0,0) to
                    // (100,0), the control point is (50,25), and at value 0.5 the icon is at
                    // (50,12.5).
                    icon.transform.position = rest * rest * from + 2f * rest * value * control + value * value * to;
                }, 1f, CURVE_FLIGHT_DURATION));
                float landTime = startTime + CURVE_FLIGHT_DURATION;
                if (!noBounce)
                {
                    // The icon scales up to 1.3 and is never scaled back, because it is destroyed
                    // as soon as the bounce ends.
                    sequence.Insert(landTime, icon.transform.DOScale(1.3f, LANDING_BOUNCE_DURATION));
                    landTime += LANDING_BOUNCE_DURATION;
                }
                // With noBounce the icon is removed at the moment it lands; otherwise it is
                // removed 0.15 s later.
                sequence.InsertCallback(landTime, () =>
                {
                    if (withParticles)
                    {
                        // There is only one landing particle system, and it is moved and replayed
                        // for each icon that lands.
                        landingParticles.transform.position = to;
                        landingParticles.Play();
                    }
                    Destroy(icon.gameObject);
                });
            }
            return sequence;
        }

        private const float BOOST_RISE_DISTANCE = 300f;

        [Inject]
        public IBoostDescriptionConfig _boostDescriptionConfig { private get; set; }

        /// <summary>
        /// One icon per boost type rises from the origin, one after the other, grows in unless
        /// noBounce, and fades out.
        /// </summary>
        public Sequence AnimateBoostsSequence(List<Boost> boosts, Vector2 from, bool noBounce = false)
        {
            Sequence sequence = DOTween.Sequence().SetUpdate(true);
            for (int i = 0; i < boosts.Count; i++)
            {
                Image icon = Instantiate(curveFlyingIconPrefab, curveFlyingIconPrefab.transform.parent);
                BoostDescriptionConfigEntry description = _boostDescriptionConfig.GetDescriptionForType(boosts[i].boostType);
                // When a boost has no description, its icon gets no sprite instead of throwing.
                icon.sprite = description == null ? null : description.icon;
                icon.transform.position = from;
                icon.gameObject.SetActive(true);
                float startTime = i * CURVE_FLYING_ICON_INTERVAL;
                if (!noBounce)
                {
                    // From() makes the scale grow from 0 to the copy's own scale, overshooting
                    // with OutBack, over 0.15 s.
                    sequence.Insert(startTime, icon.transform.DOScale(0f, LANDING_BOUNCE_DURATION).From().SetEase(Ease.OutBack));
                }
                // Each icon rises 300 world units straight up over 0.6 s while fading out, so icon
                // i disappears at i × 0.08 + 0.6 s.
                sequence.Insert(startTime, icon.transform.DOMove((Vector3)from + Vector3.up * BOOST_RISE_DISTANCE, CURVE_FLIGHT_DURATION));
                sequence.Insert(startTime, icon.DOFade(0f, CURVE_FLIGHT_DURATION));
                sequence.InsertCallback(startTime + CURVE_FLIGHT_DURATION, () => Destroy(icon.gameObject));
            }
            return sequence;
        }

        /// <summary>
        /// One icon flies after the delay from one screen point to another: along an arc, or
        /// straight while spinning from its start rotation.
        /// </summary>
        public Coroutine AnimateFlyingIcon(SingleIconAnimationType singleFlyingIconType, Sprite sprite,
            Vector2 from, Vector2 to, Quaternion startRotation, float duration, float delay = 0f)
        {
            // CurveFly ignores duration and startRotation: the flight always takes 0.6 s and has
            // no bounce.
            if (singleFlyingIconType == SingleIconAnimationType.CurveFly)
            {
                // The nested sequence is inserted at the delay, so the delay shifts the whole
                // flight.
                return StartCoroutine(WaitForSequence(DOTween.Sequence().SetUpdate(true)
                    .Insert(delay, AnimateCurveFlyingIconsSequence(1, from, to, sprite, true))));
            }
            Image icon = Instantiate(curveFlyingIconPrefab, curveFlyingIconPrefab.transform.parent);
            icon.sprite = sprite;
            icon.transform.position = from;
            icon.transform.rotation = startRotation;
            icon.gameObject.SetActive(true);
            // SetRelative with FastBeyond360 adds one full turn on z on top of the start rotation
            // over the duration.
            return StartCoroutine(WaitForSequence(DOTween.Sequence().SetUpdate(true)
                .Insert(delay, icon.transform.DOMove(to, duration))
                .Insert(delay, icon.transform.DOLocalRotate(new Vector3(0f, 0f, 360f), duration, RotateMode.FastBeyond360).SetRelative())
                .InsertCallback(delay + duration, () => Destroy(icon.gameObject))));
        }

        [Inject]
        public IDailyChallengeItemDescriptionsConfig _dailyChallengeItemDescriptions { private get; set; }

        public Coroutine AnimateDailyChallengeItem(GameplayResultsParameters.DailyChallengeItem dailyChallengeItem,
            Vector2 from, Vector2 to)
        {
            // objectiveIndex indexes the config's item list directly, so an index out of range
            // throws.
            Sprite icon = _dailyChallengeItemDescriptions.GetDescriptionByIndex(dailyChallengeItem.objectiveIndex).hudIcon;
            return StartCoroutine(WaitForSequence(AnimateCurveFlyingIconsSequence(1, from, to, icon, withParticles: true)));
        }

        private IEnumerator WaitForSequence(Sequence sequence)
        {
            yield return sequence.WaitForCompletion();
        }
    }
}
