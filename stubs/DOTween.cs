// Stand-in for the DOTween plug-in (DG.Tweening): tweens and sequences that run on the engine loop,
// in scaled time or, with SetUpdate(true), unscaled time.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public enum Ease
    {
        Linear,
        OutQuad,
        InQuad,
        InCubic,
        OutCubic
    }

    public abstract class Tween { }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween { }

    public static class DOTween
    {
        public static Sequence Sequence() => throw new NotImplementedException();
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) => throw new NotImplementedException();
        /// <summary>Kills the tweens with that id; returns how many.</summary>
        public static int Kill(object targetOrId) => throw new NotImplementedException();

        /// <summary>The engine loop advances every tween once a frame.</summary>
        internal static void Update(float deltaTime, float unscaledDeltaTime) => throw new NotImplementedException();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => throw new NotImplementedException();
        public static T SetDelay<T>(this T t, float delay) where T : Tween => throw new NotImplementedException();
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween => throw new NotImplementedException();
        public static T SetId<T>(this T t, object id) where T : Tween => throw new NotImplementedException();
        public static Sequence Append(this Sequence s, Tween t) => throw new NotImplementedException();
        public static Sequence AppendInterval(this Sequence s, float interval) => throw new NotImplementedException();
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => throw new NotImplementedException();
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => throw new NotImplementedException();
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) => throw new NotImplementedException();
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) => throw new NotImplementedException();
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) => throw new NotImplementedException();
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true) => throw new NotImplementedException();
        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration) => throw new NotImplementedException();
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) => throw new NotImplementedException();
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) => throw new NotImplementedException();
    }
}
