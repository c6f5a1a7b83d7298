// Stand-in for DOTween's shortcuts: Transform move, scale, rotate, punch and shake tweens, DOKill and DOComplete;
// alpha fades of CanvasGroup, Image and SpriteRenderer.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only the shortcuts the game calls exist, and their optional parameters are fixed. DORotate
    /// always turns in Fast mode, punches have no snapping, and shakes always fade out. DOKill and
    /// DOComplete exist only for Transform and take no flag, where DOTween offers them on any
    /// Component.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector3To(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector3To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return FloatTo(target, () => target.localPosition.x, x =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return FloatTo(target, () => target.localPosition.y, y =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector3To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return FloatTo(target, () => target.localScale.y, y =>
            {
                var s = target.localScale;
                target.localScale = new Vector3(s.x, y, s.z);
            }, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(new RotationTweener(target, () => target.eulerAngles,
                v => target.rotation = Quaternion.Euler(v), endValue, duration, RotateMode.Fast));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return TweenManager.Add(new RotationTweener(target, () => target.localEulerAngles,
                v => target.localRotation = Quaternion.Euler(v), endValue, duration, mode));
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return TweenManager.Add(new PunchTweener(target, () => target.localPosition,
                v => target.localPosition = v, punch, duration, vibrato, elasticity));
        }

        /// <summary>Punches the local rotation by Euler angles, turning from (and back to) the rotation it starts with.</summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            var baseRotation = Quaternion.identity;
            return TweenManager.Add(new PunchTweener(target, () => CaptureRotation(target, out baseRotation),
                v => target.localRotation = baseRotation * Quaternion.Euler(v), punch, duration, vibrato, elasticity));
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato,
            float randomness, bool snapping)
        {
            return TweenManager.Add(new ShakeTweener(target, () => target.localPosition,
                v => target.localPosition = v, new Vector3(strength, strength, strength), duration, vibrato,
                randomness, snapping));
        }

        /// <summary>Shakes the local rotation by Euler angles, turning from (and back to) the rotation it starts with.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato,
            float randomness)
        {
            var baseRotation = Quaternion.identity;
            return TweenManager.Add(new ShakeTweener(target, () => CaptureRotation(target, out baseRotation),
                v => target.localRotation = baseRotation * Quaternion.Euler(v), strength, duration, vibrato,
                randomness, false));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return FloatTo(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return FloatTo(target, () => target.color.a, a => target.color = WithAlpha(target.color, a), endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return FloatTo(target, () => target.color.a, a => target.color = WithAlpha(target.color, a), endValue, duration);
        }

        /// <summary>Kills the running tweens that target this transform.</summary>
        public static int DOKill(this Transform target)
        {
            return TweenManager.KillTarget(target, false);
        }

        /// <summary>Completes the running tweens that target this transform.</summary>
        public static int DOComplete(this Transform target)
        {
            return TweenManager.CompleteTarget(target);
        }

        private static Color WithAlpha(Color color, float alpha)
        {
            color.a = alpha;
            return color;
        }

        /// <summary>The rotation tweens move an Euler offset from zero on top of the rotation held at their start.</summary>
        private static Vector3 CaptureRotation(Transform target, out Quaternion baseRotation)
        {
            baseRotation = target.localRotation;
            return Vector3.zero;
        }

        internal static Tweener Vector3To(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            Vector3 endValue, float duration)
        {
            return TweenManager.Add(new TweenerCore<Vector3>(target, getter, setter, endValue, duration,
                Vector3.LerpUnclamped, (a, b) => a + b));
        }

        internal static Tweener FloatTo(object target, DOGetter<float> getter, DOSetter<float> setter,
            float endValue, float duration)
        {
            return TweenManager.Add(new TweenerCore<float>(target, getter, setter, endValue, duration,
                Mathf.LerpUnclamped, (a, b) => a + b));
        }
    }
}
