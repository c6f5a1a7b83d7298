// Stand-in for DOTween's static entry point and its tween manager, driven by the player loop's frame hook.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenManager.Add(new TweenerCore<float>(null, getter, setter, endValue, duration,
                Mathf.LerpUnclamped, (a, b) => a + b));
        }

        /// <summary>Kills the running tweens whose target is the given object, completing them first if asked.</summary>
        public static int Kill(object targetOrId, bool complete)
        {
            return TweenManager.KillTarget(targetOrId, complete);
        }

        public static int KillAll(bool complete)
        {
            return TweenManager.KillAll(complete);
        }
    }

    /// <summary>
    /// Holds the top-level tweens (those not nested in a sequence) and advances them once a frame, by the scaled
    /// delta time or, for tweens set to independent update, the unscaled one. A tween whose target object was
    /// destroyed, or that throws, is killed. The player loop counts as busy while a tween can still advance.
    /// </summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        static TweenManager()
        {
            Engine.FrameUpdate += Update;
            Engine.BusyChecks.Add(() => _tweens.Any(t => t.IsRunning && (t._isIndependentUpdate || Time.timeScale > 0f)));
        }

        public static T Add<T>(T tween) where T : Tween
        {
            _tweens.Add(tween);
            return tween;
        }

        public static void Nest(Tween tween, Sequence parent)
        {
            _tweens.Remove(tween);
            tween._parent = parent;
        }

        public static void Kill(Tween tween)
        {
            _tweens.Remove(tween);
            tween.MarkKilled();
        }

        public static int KillTarget(object target, bool complete)
        {
            return KillWhere(t => ReferenceEquals(t._target, target), complete);
        }

        public static int KillAll(bool complete)
        {
            return KillWhere(t => true, complete);
        }

        /// <summary>Completes the running tweens whose target is the given object.</summary>
        public static int CompleteTarget(object target)
        {
            var matching = _tweens.Where(t => ReferenceEquals(t._target, target) && t._isActive && !t._isComplete).ToList();
            foreach (var tween in matching)
            {
                tween.Complete();
            }
            return matching.Count;
        }

        private static int KillWhere(Func<Tween, bool> predicate, bool complete)
        {
            var matching = _tweens.Where(predicate).ToList();
            foreach (var tween in matching)
            {
                if (complete)
                {
                    tween.Complete();
                }
                Kill(tween);
            }
            return matching.Count;
        }

        private static void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!tween.IsRunning)
                {
                    continue;
                }
                if (tween.IsTargetDestroyed)
                {
                    Kill(tween);
                    continue;
                }
                try
                {
                    tween.Advance(tween._isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Kill(tween);
                }
            }
        }
    }
}
