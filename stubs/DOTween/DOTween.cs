// Stand-in for DOTween (DG.Tweening): a small replacement whose tweens really run, frame by frame in
// scaled time, from the start value to the end (linear), then call OnComplete.
using System;
using StandIn;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        readonly Object target;
        readonly float duration;
        readonly Func<bool, Action<float>> make;
        Action<float> apply;
        TweenCallback onComplete;
        float elapsed;

        /// <summary>make(reversed) gives the setter for a fraction of the way, from start to end or back.</summary>
        internal Tweener(Object target, float duration, Func<bool, Action<float>> make)
        {
            this.target = target;
            this.duration = duration;
            this.make = make;
            apply = make(false);
            Engine.tickers.Add(Tick);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>The value jumps to the given end and tweens back to where it was.</summary>
        public Tweener From()
        {
            apply = make(true);
            apply(0);
            return this;
        }

        bool Tick()
        {
            if (!target) return false;
            elapsed += Time.deltaTime;
            var t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
            apply(t);
            if (t < 1) return true;
            onComplete?.Invoke();
            return false;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            var start = target.color;
            return new Tweener(target, duration, back => t => target.color = back ? Color.Lerp(endValue, start, t) : Color.Lerp(start, endValue, t));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.position;
            return new Tweener(target, duration, back => t => target.position = back ? Vector3.Lerp(endValue, start, t) : Vector3.Lerp(start, endValue, t));
        }
    }
}
