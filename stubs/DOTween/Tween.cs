// Stand-in for DOTween's Tween and Tweener: a timed animation moved by the player loop, landing on its end value.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens here have no loops, delays or pooling, and TweenerCore takes one type parameter where
    /// DOTween's takes three.
    /// </summary>
    public abstract class Tween
    {
        internal Sequence _parent;
        internal object _target;
        internal bool _isIndependentUpdate;
        internal bool _autoKill = true;
        internal bool _isRecyclable;
        internal bool _isPlaying = true;
        internal bool _isActive = true;
        internal bool _isComplete;
        internal bool _started;
        internal bool _atStart = true;
        internal float _position;
        internal TweenCallback _onComplete;

        /// <summary>The length in seconds; no tween here loops, so includeLoops changes nothing.</summary>
        public abstract float Duration(bool includeLoops);

        /// <summary>Waits until the tween completes or is killed.</summary>
        public CustomYieldInstruction WaitForCompletion()
        {
            return new TweenCompletionWait(this);
        }

        /// <summary>Goes to the end, firing the callbacks it passes and OnComplete; an auto-kill tween is then killed.</summary>
        public void Complete()
        {
            if (!_isActive || _isComplete)
            {
                return;
            }
            // DOTween's Complete() skips a sequence's inner callbacks unless withCallbacks is
            // true; this Goto fires every callback the position crosses.
            Goto(Duration(false));
            if (_parent == null && _autoKill)
            {
                TweenManager.Kill(this);
            }
        }

        /// <summary>Rewinds to the start values and plays again.</summary>
        public void Restart()
        {
            if (!_isActive)
            {
                return;
            }
            Rewind();
            _isPlaying = true;
        }

        internal bool IsTargetDestroyed
        {
            get { return _target is UnityEngine.Object unityObject && !unityObject; }
        }

        internal bool IsRunning
        {
            get { return _isActive && _isPlaying && !_isComplete; }
        }

        internal void Advance(float deltaTime)
        {
            Goto(_position + deltaTime);
            if (_isComplete && _isActive && _autoKill)
            {
                TweenManager.Kill(this);
            }
        }

        /// <summary>Moves to a position (clamped to the duration), applying values and firing the callbacks crossed.</summary>
        internal void Goto(float to)
        {
            float duration = Duration(false);
            to = Mathf.Clamp(to, 0f, duration);
            if (!_started)
            {
                _started = true;
                Startup();
            }
            float from = _position;
            bool includeFrom = _atStart;
            _position = to;
            _atStart = false;
            ApplyPosition(from, to, includeFrom);
            if (_isActive && !_isComplete && to >= duration)
            {
                _isComplete = true;
                _onComplete?.Invoke();
            }
        }

        internal void Rewind()
        {
            if (_started)
            {
                RewindValues();
            }
            _position = 0f;
            _atStart = true;
            _isComplete = false;
        }

        internal abstract void Startup();

        internal abstract void ApplyPosition(float from, float to, bool includeFrom);

        internal abstract void RewindValues();

        internal virtual void MarkKilled()
        {
            _isActive = false;
            _isPlaying = false;
        }
    }

    public abstract class Tweener : Tween
    {
        internal readonly float _duration;
        internal Ease _ease = EaseCurves.DefaultEase;
        internal float _overshoot = EaseCurves.DefaultOvershoot;
        internal bool _isRelative;

        internal Tweener(object target, float duration)
        {
            _target = target;
            _duration = Mathf.Max(0f, duration);
        }

        public override float Duration(bool includeLoops)
        {
            return _duration;
        }

        internal override void ApplyPosition(float from, float to, bool includeFrom)
        {
            if (to >= _duration)
            {
                ApplyEnd();
            }
            else
            {
                Apply(EaseCurves.Evaluate(_ease, to / _duration, _overshoot));
            }
        }

        internal abstract void Apply(float easedProgress);

        internal abstract void ApplyEnd();

        internal abstract void SetFrom(bool isRelative);
    }

    /// <summary>A tweener over a value of type T, read and written through a getter and a setter.</summary>
    internal class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly Func<T, T, float, T> _lerp;
        private readonly Func<T, T, T> _add;
        private readonly Func<T, T, T> _resolveEnd;
        private T _endValue;
        private bool _startSet;
        protected T _startValue;

        public TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> resolveEnd = null)
            : base(target, duration)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _lerp = lerp;
            _add = add;
            _resolveEnd = resolveEnd;
        }

        protected T EndValue
        {
            get { return _endValue; }
        }

        internal override void Startup()
        {
            if (!_startSet)
            {
                _startValue = _getter();
                _startSet = true;
                if (_isRelative)
                {
                    _endValue = _add(_startValue, _endValue);
                }
            }
            if (_resolveEnd != null)
            {
                _endValue = _resolveEnd(_startValue, _endValue);
            }
            OnStartup();
        }

        protected virtual void OnStartup()
        {
        }

        internal override void SetFrom(bool isRelative)
        {
            var current = _getter();
            var from = isRelative ? _add(current, _endValue) : _endValue;
            _endValue = current;
            _startValue = from;
            _startSet = true;
            _setter(from);
        }

        internal override void Apply(float easedProgress)
        {
            _setter(Evaluate(easedProgress));
        }

        internal override void ApplyEnd()
        {
            _setter(FinalValue());
        }

        internal override void RewindValues()
        {
            _setter(_startValue);
        }

        protected virtual T Evaluate(float easedProgress)
        {
            return _lerp(_startValue, _endValue, easedProgress);
        }

        protected virtual T FinalValue()
        {
            return _endValue;
        }
    }

    internal sealed class TweenCompletionWait : CustomYieldInstruction
    {
        private readonly Tween _tween;

        public TweenCompletionWait(Tween tween)
        {
            _tween = tween;
        }

        public override bool keepWaiting
        {
            get { return _tween._isActive && !_tween._isComplete; }
        }
    }
}
