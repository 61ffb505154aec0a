// Stand-in for the DOTween plug-in (DG.Tweening): tweens and sequences that run on the engine loop,
// in scaled time or, with SetUpdate(true), unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    /// <summary>
    /// Only five eases exist here; DOTween defines many more.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InQuad,
        InCubic,
        OutCubic
    }

    public abstract class Tween
    {
        // Tolerance on time comparisons, so float sums of frame times reach their marks.
        internal const float Epsilon = 1e-5f;

        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal object id;
        internal Object target;
        internal bool isIndependentUpdate, started, complete, killed;

        /// <summary>Moves to that time since the tween began (delay included); a destroyed target kills it.</summary>
        internal void Step(float time)
        {
            if (target is not null && !target)
            {
                killed = true;
                return;
            }
            elapsed = time;
            Goto(time);
        }

        protected abstract void Goto(float time);
    }

    /// <summary>Reads its start value when it starts (after its delay), then applies the eased progress.</summary>
    public class Tweener : Tween
    {
        private readonly Func<Action<float>> _start;
        private Action<float> _apply;

        internal Tweener(Object target, float duration, Func<Action<float>> start)
        {
            this.target = target;
            this.duration = duration;
            _start = start;
        }

        protected override void Goto(float time)
        {
            if (time + Epsilon < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                _apply = _start();
            }
            var p = duration > 0 ? (time - delay) / duration : 1;
            complete = p + Epsilon >= 1;
            _apply(complete ? 1 : DOTween.Evaluate(ease, p));
        }
    }

    /// <summary>Drives its children on its own timeline; callbacks are zero-length children.</summary>
    public sealed class Sequence : Tween
    {
        internal readonly List<(float at, Tween tween)> Items = new List<(float, Tween)>();

        protected override void Goto(float time)
        {
            foreach (var (at, tween) in Items.ToArray())
            {
                // A delay set on the sequence itself is not applied here, unlike DOTween, which
                // holds the whole sequence back by it.
                if (!killed && !tween.killed && !tween.complete && time + Epsilon >= at)
                {
                    tween.Step(time - at);
                }
            }
            complete = time + Epsilon >= duration;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> Active = new List<Tween>();

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Active.Add(s);
            return s;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Play(null, duration, () =>
            {
                var a = getter();
                return t => setter(Lerp(a, endValue, t));
            });

        /// <summary>Kills the tweens with that id; returns how many.</summary>
        public static int Kill(object targetOrId)
        {
            var count = 0;
            foreach (var t in Active)
            {
                // Only the id is matched here, unlike DOTween, which also kills tweens whose
                // target is that object.
                if (!t.killed && targetOrId.Equals(t.id))
                {
                    t.Kill();
                    count++;
                }
            }
            return count;
        }

        /// <summary>The engine loop advances every tween once a frame.</summary>
        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in Active.ToArray())
            {
                if (!t.killed && !t.complete)
                {
                    t.Step(t.elapsed + (t.isIndependentUpdate ? unscaledDeltaTime : deltaTime));
                }
            }
            Active.RemoveAll(t => t.killed || t.complete);
        }

        /// <summary>A new running tween; a zero duration applies its end value at once.</summary>
        internal static Tweener Play(Object target, float duration, Func<Action<float>> start)
        {
            var t = new Tweener(target, duration, start);
            if (duration > 0)
            {
                Active.Add(t);
            }
            else
            {
                t.Step(0);
            }
            return t;
        }

        internal static void Remove(Tween t) => Active.Remove(t);

        internal static float Lerp(float a, float b, float t) => t >= 1 ? b : a + (b - a) * t;

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InQuad: return p * p;
                case Ease.InCubic: return p * p * p;
                case Ease.OutCubic: return 1 - (1 - p) * (1 - p) * (1 - p);
                default: return p * (2 - p);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.Remove(t);
            s.Items.Add((s.duration, t));
            s.duration += t.delay + t.duration;
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Items.Add((s.duration, new Tweener(null, 0, () =>
            {
                callback();
                return t => { };
            })));
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete && !t.killed)
            {
                t.Step(t.delay + t.duration);
            }
            t.killed = true;
            if (t is Sequence s)
            {
                foreach (var (at, child) in s.Items)
                {
                    child.killed = true;
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Play(target, duration, () =>
            {
                var a = target.position;
                return t => target.position = t >= 1 ? endValue : a + (endValue - a) * t;
            });

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            DOTween.Play(target, duration, () =>
            {
                var a = target.position.x;
                return t =>
                {
                    var p = target.position;
                    p.x = DOTween.Lerp(a, endValue, t);
                    target.position = p;
                };
            });

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            DOTween.Play(target, duration, () =>
            {
                var a = target.localPosition.x;
                return t =>
                {
                    var p = target.localPosition;
                    p.x = DOTween.Lerp(a, endValue, t);
                    target.localPosition = p;
                };
            });

        /// <summary>Jumps the camera to random offsets around its start, vibrato times a second, then puts it back.</summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            DOTween.Play(target, duration, () =>
            {
                var transform = target.transform;
                var a = transform.position;
                var shake = -1;
                return t =>
                {
                    var i = (int)(t * duration * vibrato);
                    if (t >= 1)
                    {
                        transform.position = a;
                    }
                    else if (i != shake)
                    {
                        shake = i;
                        var s = fadeOut ? strength * (1 - t) : strength;
                        // The randomness argument is ignored: x and y are each drawn uniformly
                        // within ±s, and s shrinks linearly when fadeOut is set. DOTween instead
                        // varies each shake's direction by up to randomness degrees.
                        transform.position = a + new Vector3(Random.Range(-s, s), Random.Range(-s, s));
                    }
                };
            });

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration) =>
            DOTween.Play(target, duration, () =>
            {
                var a = target.orthographicSize;
                return t => target.orthographicSize = DOTween.Lerp(a, endValue, t);
            });

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            DOTween.Play(target, duration, () =>
            {
                var a = target.color.a;
                return t =>
                {
                    var c = target.color;
                    c.a = DOTween.Lerp(a, endValue, t);
                    target.color = c;
                };
            });

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.Play(target, duration, () =>
            {
                var a = target.alpha;
                return t => target.alpha = DOTween.Lerp(a, endValue, t);
            });
    }
}
