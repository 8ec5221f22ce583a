// A small working replacement of the tween library, written for this game: only what its scripts
// call. Tweens really move their transform frame by frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode
    {
        LocalAxisAdd
    }

    /// <summary>
    /// Changes its target over its duration. It reads its start value when it starts, ends exactly on
    /// its end value, then runs OnComplete; one whose object was destroyed is dropped without it.
    /// </summary>
    public class Tween
    {
        private readonly Transform target;
        private readonly Func<Action<float>> begin;
        private Action<float> apply;
        private float elapsed;
        private TweenCallback onComplete;

        internal Tween(Transform target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        internal float duration { get; set; }

        internal virtual bool IsDead => this.target == null;

        public Tween OnComplete(TweenCallback action)
        {
            this.onComplete = action;
            return this;
        }

        /// <summary>
        /// Returns true once it has ended.
        /// </summary>
        internal bool Tick(float deltaTime)
        {
            if (!this.Advance(deltaTime))
            {
                return false;
            }
            this.onComplete?.Invoke();
            return true;
        }

        internal virtual bool Advance(float deltaTime)
        {
            if (this.apply == null)
            {
                this.apply = this.begin();
            }
            this.elapsed += deltaTime;
            float t = this.elapsed < this.duration ? this.elapsed / this.duration : 1;
            this.apply(t);
            return t >= 1;
        }
    }

    /// <summary>
    /// Plays its tweens one after another.
    /// </summary>
    public class Sequence : Tween
    {
        private readonly List<Tween> steps = new List<Tween>();
        private int current;

        internal Sequence() : base(null, 0, null)
        {
        }

        internal override bool IsDead => this.steps.Exists(step => step.IsDead);

        public Sequence Append(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            this.steps.Add(tween);
            this.duration += tween.duration;
            return this;
        }

        internal override bool Advance(float deltaTime)
        {
            while (this.current < this.steps.Count)
            {
                if (!this.steps[this.current].Tick(deltaTime))
                {
                    return false;
                }
                this.current++;
                deltaTime = 0;
            }
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static Ticker ticker;

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        internal static T Play<T>(T tween) where T : Tween
        {
            if (ticker == null)
            {
                GameObject gameObject = new GameObject("DOTween");
                GameObject.DontDestroyOnLoad(gameObject);
                ticker = gameObject.AddComponent<Ticker>();
            }
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Ticks every tween each frame, across scene loads.
        /// </summary>
        private class Ticker : MonoBehaviour
        {
            private void Update()
            {
                foreach (Tween tween in tweens.ToArray())
                {
                    if (tween.IsDead || tween.Tick(Time.deltaTime))
                    {
                        tweens.Remove(tween);
                    }
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(new Tween(target, duration, () =>
            {
                Vector3 from = target.position;
                return t => target.position = from + (endValue - from) * t;
            }));
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Play(new Tween(target, duration, () =>
            {
                float from = target.position.y;
                return t => target.position = new Vector3(target.position.x, from + (endValue - from) * t, target.position.z);
            }));
        }

        /// <summary>
        /// LocalAxisAdd turns by endValue, in degrees about each local axis.
        /// </summary>
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return DOTween.Play(new Tween(target, duration, () =>
            {
                Vector3 from = target.localEulerAngles;
                return t => target.localEulerAngles = from + endValue * t;
            }));
        }

        /// <summary>
        /// Goes out toward punch and back, vibrato times, fading to end where it began.
        /// </summary>
        public static Tween DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return DOTween.Play(new Tween(target, duration, () =>
            {
                Vector3 from = target.position;
                return t => target.position = from + punch * (float)(Math.Sin(Math.PI * vibrato * t) * (1 - t));
            }));
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Play(new Tween(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = from + (Vector3.one * endValue - from) * t;
            }));
        }
    }
}
