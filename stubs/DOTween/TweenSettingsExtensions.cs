// Stand-in for DOTween's chained settings: ease, relative and from values, update mode, auto-kill, pause, callbacks.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static Tweener SetEase(this Tweener tweener, Ease ease)
        {
            tweener._ease = ease;
            return tweener;
        }

        /// <summary>The overshoot sets how far OutBack goes past the end value (1.70158 when not given).</summary>
        public static Tweener SetEase(this Tweener tweener, Ease ease, float overshoot)
        {
            tweener._ease = ease;
            tweener._overshoot = overshoot;
            return tweener;
        }

        /// <summary>The end value is taken as an offset from the value the tween starts from.</summary>
        public static Tweener SetRelative(this Tweener tweener)
        {
            tweener._isRelative = true;
            return tweener;
        }

        /// <summary>Sets the target to the given value now and tweens it back to the value it had.</summary>
        public static Tweener From(this Tweener tweener)
        {
            tweener.SetFrom(false);
            return tweener;
        }

        /// <summary>As From(), with the given value taken as an offset from the current one when isRelative.</summary>
        public static Tweener From(this Tweener tweener, bool isRelative)
        {
            tweener.SetFrom(isRelative);
            return tweener;
        }

        /// <summary>With isIndependentUpdate the tween runs on unscaled time, unaffected by Time.timeScale.</summary>
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween._isIndependentUpdate = isIndependentUpdate;
            return tween;
        }

        /// <summary>An auto-kill tween is killed when it completes; otherwise it stays and can be restarted.</summary>
        public static T SetAutoKill<T>(this T tween, bool autoKillOnCompletion = true) where T : Tween
        {
            tween._autoKill = autoKillOnCompletion;
            return tween;
        }

        /// <summary>Marks the tween as reusable once killed; this stand-in keeps the mark but always creates new tweens.</summary>
        public static T SetRecyclable<T>(this T tween, bool recyclable = true) where T : Tween
        {
            tween._isRecyclable = recyclable;
            return tween;
        }

        public static T Pause<T>(this T tween) where T : Tween
        {
            tween._isPlaying = false;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween._onComplete = action;
            return tween;
        }
    }
}
