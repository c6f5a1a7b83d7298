// Stand-in for DOTween's Sequence: tweens and callbacks placed on one timeline, played as one tween.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Has only Append, Insert and their callback forms, without DOTween's Join, Prepend or
    /// intervals, and no ease of its own, so nested tweens move by the sequence's plain time.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float time;
            public Tween tween;
            public TweenCallback callback;
        }

        private readonly List<Item> _items = new List<Item>();
        private float _duration;

        internal Sequence()
        {
        }

        public override float Duration(bool includeLoops)
        {
            return _duration;
        }

        public Sequence Insert(float atPosition, Tween tween)
        {
            TweenManager.Nest(tween, this);
            AddItem(new Item { time = atPosition, tween = tween }, atPosition + tween.Duration(false));
            return this;
        }

        public Sequence Append(Tween tween)
        {
            return Insert(_duration, tween);
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            AddItem(new Item { time = atPosition, callback = callback }, atPosition);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return InsertCallback(_duration, callback);
        }

        private void AddItem(Item item, float end)
        {
            // Kept sorted by time; items at the same time stay in the order they were added.
            int index = _items.FindLastIndex(i => i.time <= item.time) + 1;
            _items.Insert(index, item);
            _duration = Mathf.Max(_duration, end);
        }

        internal override void Startup()
        {
        }

        internal override void ApplyPosition(float from, float to, bool includeFrom)
        {
            foreach (var item in _items.ToArray())
            {
                if (!_isActive)
                {
                    return;
                }
                if (item.callback != null)
                {
                    bool crossed = (includeFrom ? item.time >= from : item.time > from) && item.time <= to;
                    if (crossed)
                    {
                        item.callback();
                    }
                }
                else if (to >= item.time && !item.tween._isComplete && !item.tween.IsTargetDestroyed)
                {
                    // Compared with the item's end as AddItem summed it, so float rounding never leaves it short.
                    float itemDuration = item.tween.Duration(false);
                    item.tween.Goto(to >= item.time + itemDuration ? itemDuration : to - item.time);
                }
            }
        }

        internal override void RewindValues()
        {
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                _items[i].tween?.Rewind();
            }
        }

        internal override void MarkKilled()
        {
            base.MarkKilled();
            foreach (var item in _items)
            {
                item.tween?.MarkKilled();
            }
        }
    }
}
