// Stand-in for DOTween's ease types and delegates: the eases the game names, plus OutQuad for tweens given none.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Holds only seven of DOTween's eases and two of its four rotate modes, and evaluating any
    /// other ease throws, where DOTween supports its whole set.
    /// </summary>
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T value);

    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        OutQuad,
        OutBack,
        OutElastic
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    internal static class EaseCurves
    {
        public const Ease DefaultEase = Ease.OutQuad;
        public const float DefaultOvershoot = 1.70158f;

        private const float HalfPi = Mathf.PI * 0.5f;
        private const float ElasticPeriod = 0.3f;

        /// <summary>Maps linear progress t (0..1) through the ease; 0 and 1 map exactly to 0 and 1.</summary>
        public static float Evaluate(Ease ease, float t, float overshoot)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine:
                    return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Mathf.PI * t) - 1f);
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((overshoot + 1f) * t + overshoot) + 1f;
                case Ease.OutElastic:
                    const float shift = ElasticPeriod / 4f;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - shift) * (2 * Math.PI) / ElasticPeriod)) + 1f;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ease), ease, "Ease not supported by the DOTween stand-in");
            }
        }
    }
}
