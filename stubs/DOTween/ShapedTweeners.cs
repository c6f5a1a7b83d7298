// Stand-in for DOTween's rotate, punch and shake tweeners: Vector3 tweens with their own path and final value.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens Euler angles. In Fast mode each axis turns the short way (at most 180 degrees); in FastBeyond360 the
    /// angles go from the start straight to the end value, full turns included. Ends on exactly the requested angles.
    /// </summary>
    internal sealed class RotationTweener : TweenerCore<Vector3>
    {
        private Vector3 _requestedEnd;

        public RotationTweener(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue,
            float duration, RotateMode mode)
            : base(target, getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b,
                mode == RotateMode.Fast ? ShortestEnd : (System.Func<Vector3, Vector3, Vector3>)null)
        {
            _requestedEnd = endValue;
        }

        private static Vector3 ShortestEnd(Vector3 start, Vector3 end)
        {
            return new Vector3(
                start.x + Mathf.DeltaAngle(start.x, end.x),
                start.y + Mathf.DeltaAngle(start.y, end.y),
                start.z + Mathf.DeltaAngle(start.z, end.z));
        }

        internal override void SetFrom(bool isRelative)
        {
            base.SetFrom(isRelative);
            _requestedEnd = EndValue;
        }

        protected override Vector3 FinalValue()
        {
            return _requestedEnd;
        }
    }

    /// <summary>
    /// Swings away from the start value by the punch vector and back, vibrato half-swings that shrink to nothing,
    /// the swings past the start scaled by elasticity (0 to 1). Ends on the start value.
    /// </summary>
    internal sealed class PunchTweener : TweenerCore<Vector3>
    {
        private readonly int _vibrato;
        private readonly float _elasticity;

        public PunchTweener(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 punch,
            float duration, int vibrato, float elasticity)
            : base(target, getter, setter, punch, duration, Vector3.LerpUnclamped, (a, b) => a + b)
        {
            _vibrato = Mathf.Max(1, vibrato);
            _elasticity = Mathf.Clamp01(elasticity);
            _ease = Ease.Linear;
        }

        protected override Vector3 Evaluate(float progress)
        {
            float wave = Mathf.Sin(progress * _vibrato * Mathf.PI);
            if (wave < 0f)
            {
                wave *= _elasticity;
            }
            return _startValue + EndValue * (wave * (1f - progress));
        }

        protected override Vector3 FinalValue()
        {
            return _startValue;
        }
    }

    /// <summary>
    /// Shakes around the start value through vibrato points a second (from and back to the start value), each in a direction about half a turn
    /// (give or take randomness degrees) from the previous one, scaled by strength and shrinking to nothing.
    /// Ends on the start value.
    /// </summary>
    internal sealed class ShakeTweener : TweenerCore<Vector3>
    {
        private readonly int _vibrato;
        private readonly float _randomness;
        private readonly bool _snapping;
        private Vector3[] _points;

        public ShakeTweener(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 strength,
            float duration, int vibrato, float randomness, bool snapping)
            : base(target, getter, setter, strength, duration, Vector3.LerpUnclamped, (a, b) => a + b)
        {
            _vibrato = vibrato;
            _randomness = randomness;
            _snapping = snapping;
            _ease = Ease.Linear;
        }

        protected override void OnStartup()
        {
            int count = Mathf.Max(2, Mathf.RoundToInt(_vibrato * _duration));
            _points = new Vector3[count + 1];
            float angle = Random.Range(0f, 360f);
            _points[0] = Vector3.zero;
            for (int i = 1; i < count; i++)
            {
                float magnitude = 1f - (float)(i - 1) / (count - 1);
                float radians = angle * Mathf.Deg2Rad;
                var direction = new Vector3(Mathf.Cos(radians), Mathf.Sin(radians), Mathf.Cos(radians));
                _points[i] = Vector3.Scale(EndValue, direction) * magnitude;
                angle += 180f + Random.Range(-_randomness, _randomness);
            }
            _points[count] = Vector3.zero;
        }

        protected override Vector3 Evaluate(float progress)
        {
            int count = _points.Length - 1;
            float segment = progress * count;
            int index = Mathf.Min(count - 1, Mathf.FloorToInt(segment));
            var offset = Vector3.LerpUnclamped(_points[index], _points[index + 1], segment - index);
            var value = _startValue + offset;
            if (_snapping)
            {
                value = new Vector3(Mathf.Round(value.x), Mathf.Round(value.y), Mathf.Round(value.z));
            }
            return value;
        }

        protected override Vector3 FinalValue()
        {
            return _startValue;
        }
    }
}
