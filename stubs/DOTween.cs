// Small working replacement for DOTween: float tweens that move from the value read when they are
// made to their end value over their duration, linearly or along an AnimationCurve, stepped by
// Time.deltaTime from a behaviour that DOTween adds to the scene on first use.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tween
    {
        internal TweenerCore(Func<float> getter, Action<float> setter, float endValue, float duration) : base(getter, setter, endValue, duration)
        {
        }

        public TweenerCore<T1, T2, TPlugOptions> SetEase(AnimationCurve curve)
        {
            ease = curve;
            return this;
        }
    }
}

namespace DG.Tweening
{
    public class Tween
    {
        private readonly Action<float> setter;
        private readonly float startValue, endValue, duration;
        private float elapsed;

        protected AnimationCurve ease;

        internal bool finished;

        internal Tween(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            startValue = getter();
        }

        internal void Step(float seconds)
        {
            elapsed += seconds;
            // Sums of deltaTime fall a hair short of whole seconds.
            float ratio = elapsed >= duration - 1e-4f ? 1 : elapsed / duration;
            setter(startValue + (endValue - startValue) * (ease == null ? ratio : ease.Evaluate(ratio)));
            finished |= ratio >= 1;
        }
    }

    public static class DOTween
    {
        private static Runner runner;

        /// <summary>
        /// A zero duration sets the end value at once.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            var tween = new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration);
            if (duration <= 0)
            {
                tween.Step(0);
                return tween;
            }

            runner ??= new GameObject("[DOTween]").AddComponent<Runner>();
            runner.tweens.Add(tween);
            return tween;
        }

        internal static void Reset() => runner = null;

        private class Runner : MonoBehaviour
        {
            internal readonly List<Tween> tweens = new List<Tween>();

            private void Update()
            {
                foreach (var tween in tweens.ToArray())
                {
                    tween.Step(Time.deltaTime);
                }

                tweens.RemoveAll(t => t.finished);
            }
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween, at its end value when complete; a tween that is still null is passed over.
        /// </summary>
        public static void Kill(this Tween tween, bool complete = false)
        {
            if (tween == null || tween.finished)
            {
                return;
            }

            if (complete)
            {
                tween.Step(float.PositiveInfinity);
            }

            tween.finished = true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this CanvasGroup target, float endValue, float duration) => DOTween.To(() => target.alpha, a => target.alpha = a, endValue, duration);

        public static Tween DOFade(this Text target, float endValue, float duration) => DOTween.To(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
    }
}
