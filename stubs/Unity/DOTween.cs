// Stand-in for the DOTween tweening plug-in (DG.Tweening), written for this project.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, InElastic }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum LoopType { Restart }

    /// <summary>Runs on frame time: linear for every Ease; takes its end value and calls OnComplete once
    /// its duration has passed; a looping tween runs once.</summary>
    public abstract class Tween
    {
        internal object m_Target;
        internal float m_Duration, m_Elapsed;
        internal TweenCallback m_OnComplete, m_OnUpdate;
        internal bool m_Killed;
        internal Func<Action<float>> m_Startup;
        Action<float> m_Apply;

        internal void Step(float dt)
        {
            if (m_Target is UnityEngine.Object o && !o) { m_Killed = true; return; }
            m_Elapsed += dt;
            if (m_Apply == null) m_Apply = m_Startup();
            float p = m_Duration <= 0 ? 1f : Mathf.Clamp01(m_Elapsed / m_Duration);
            if (p > 1f - 1e-5f) p = 1f;
            m_Apply(p);
            m_OnUpdate?.Invoke();
            if (p >= 1f && !m_Killed) { m_Killed = true; m_OnComplete?.Invoke(); }
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(null, duration, () => { float s = getter(); return p => setter(s + (endValue - s) * p); });
        }

        internal static Tweener Add(object target, float duration, Func<Action<float>> startup)
        {
            var t = new Tweener { m_Target = target, m_Duration = duration, m_Startup = startup };
            s_Tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (var t in s_Tweens.ToArray())
            {
                if (!t.m_Killed) UnityEngine.EngineLoop.Safe(() => t.Step(dt));
                if (t.m_Killed) s_Tweens.Remove(t);
            }
        }
        internal static void Clear() { s_Tweens.Clear(); }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored, so every tween is linear. DOTween applies the chosen curve, and
        /// uses OutQuad when none is set.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        /// <summary>
        /// The loop count is ignored and the tween plays once. DOTween repeats it the given number
        /// of times, or forever for -1.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_OnComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.m_OnUpdate = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 L(Vector3 a, Vector3 b, float p) { return Vector3.LerpUnclamped(a, b, p); }

        /// <summary>
        /// snapping is ignored here. In DOTween it rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        { return DOTween.Add(target, duration, () => { var s = target.position; return p => target.position = L(s, endValue, p); }); }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        { return DOTween.Add(target, duration, () => { var s = target.localPosition; return p => target.localPosition = L(s, endValue, p); }); }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, duration, () =>
            {
                float s = target.localPosition.x;
                return p => { var v = target.localPosition; v.x = s + (endValue - s) * p; target.localPosition = v; };
            });
        }
        /// <summary>
        /// The RotateMode is ignored and the Euler angles are interpolated directly. DOTween's Fast
        /// mode turns the shortest way instead.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        { return DOTween.Add(target, duration, () => { var s = target.eulerAngles; return p => target.eulerAngles = L(s, endValue, p); }); }
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        { return DOTween.Add(target, duration, () => { var s = target.localEulerAngles; return p => target.localEulerAngles = L(s, endValue, p); }); }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        { return DOTween.Add(target, duration, () => { var s = target.localScale; return p => target.localScale = L(s, endValue, p); }); }
        public static Tweener DOScale(this Transform target, float endValue, float duration) { return DOScale(target, new Vector3(endValue, endValue, endValue), duration); }
        /// <summary>Kills the target's tweens (without completing them).</summary>
        public static void DOKill(this Component target) { foreach (var t in DOTween.s_Tweens) if (Equals(t.m_Target, target)) t.m_Killed = true; }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        { return DOTween.Add(target, duration, () => { var s = target.color; return p => target.color = Color.Lerp(s, endValue, p); }); }
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float s = target.color.a;
                return p => { var c = target.color; c.a = s + (endValue - s) * p; target.color = c; };
            });
        }
    }
}
