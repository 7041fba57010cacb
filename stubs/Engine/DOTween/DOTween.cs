// Stand-in for DOTween (DG.Tweening): tweens of a value over a duration, eased OutQuad as
// DOTween's default, advanced every frame by a hidden "[DOTween]" object, with OnUpdate and
// OnComplete callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    namespace Core
    {
        public delegate T DOGetter<out T>();
        public delegate void DOSetter<in T>(T pNewValue);
    }

    public class Tweener
    {
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal float duration;
        internal float elapsed;
        internal Action<float> apply;
    }

    public static class DOTween
    {
        public static Tweener ToAlpha(Core.DOGetter<Color> getter, Core.DOSetter<Color> setter, float endValue, float duration)
        {
            Color start = getter();
            return Play(duration, t =>
            {
                var color = getter();
                color.a = start.a + (endValue - start.a) * t;
                setter(color);
            });
        }

        internal static Tweener Play(float duration, Action<float> apply)
        {
            var tween = new Tweener { duration = duration, apply = apply };
            DOTweenComponent.Instance.tweens.Add(tween);
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            float start = target.orthographicSize;
            return DOTween.Play(duration, t => target.orthographicSize = start + (endValue - start) * t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tweener
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tweener
        {
            t.onComplete = action;
            return t;
        }
    }

    sealed class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        internal readonly List<Tweener> tweens = new List<Tweener>();

        internal static DOTweenComponent Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("[DOTween]");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<DOTweenComponent>();
                }
                return instance;
            }
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                tween.elapsed += Time.deltaTime;
                float t = tween.duration <= 0f ? 1f : Mathf.Clamp01(tween.elapsed / tween.duration);
                // DOTween lets each tween pick its ease with SetEase, but this stub has no
                // SetEase, so every tween follows this OutQuad curve: half the duration gives 0.75
                // of the way.
                tween.apply(1f - (1f - t) * (1f - t));
                if (tween.onUpdate != null)
                    tween.onUpdate();
                if (t >= 1f)
                {
                    tweens.Remove(tween);
                    if (tween.onComplete != null)
                        tween.onComplete();
                }
            }
        }
    }
}
