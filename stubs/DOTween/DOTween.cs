// A small working replacement for DOTween (DG.Tweening): tweens interpolate their values over the
// EngineLoop's time with the named eases, delays, loops (Restart, Yoyo, Incremental), relative ends,
// time-scale independent update and ids; sequences place tweens and intervals on a timeline.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T value);

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InQuart, OutQuart, InOutBack, InBounce, OutBounce }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum UpdateType { Normal, Late, Fixed }

    public abstract class Tween
    {
        internal float duration, delay, position, delayDone;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, started, killed, isIndependentUpdate = DOTween.defaultTimeScaleIndependent;
        internal object id, target;
        internal TweenCallback onComplete, onUpdate;

        // the tween's first frame: start values are read now
        internal virtual void Startup() { }

        internal abstract void Apply(float easedTime, int loop);

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal bool IsComplete { get { return loops >= 0 && position >= FullDuration; } }

        // moves the tween to a time on its own timeline (delay excluded)
        internal void Goto(float time)
        {
            if (!started) { started = true; Startup(); }
            float before = position;
            position = Math.Min(time, FullDuration);
            int loop = duration <= 0f ? Math.Max(loops, 1) - 1 : (int)Math.Min(Math.Floor(position / duration), loops < 0 ? int.MaxValue : loops - 1);
            float local = duration <= 0f ? 1f : Math.Min((position - loop * duration) / duration, 1f);
            if (loopType == LoopType.Yoyo && loop % 2 == 1) local = 1f - local;
            Apply(Eases.Evaluate(ease, local), loop);
            onUpdate?.Invoke();
            if (before < FullDuration && IsComplete) onComplete?.Invoke();
        }
    }

    public abstract class Tweener : Tween { }

    internal class Tweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        readonly T endValue;
        T start, end;
        internal Func<T, T, T> nearest; // an absolute end reached the short way round (RotateMode.Fast)

        internal Tweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            start = getter();
            end = relative ? add(start, endValue) : nearest != null ? nearest(start, endValue) : endValue;
        }

        // incremental loops go on from where the last one ended
        internal override void Apply(float t, int loop)
        {
            setter(lerp(start, end, loopType == LoopType.Incremental ? loop + t : t));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> children = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { ease = Ease.Linear; }

        internal void Insert(float at, Tween t)
        {
            DOTween.active.Remove(t);
            children.Add(new KeyValuePair<float, Tween>(at, t));
            duration = Math.Max(duration, at + t.delay + t.FullDuration);
        }

        internal void AddInterval(float interval) { duration += interval; }

        // steps not yet reached are rewound last to first, so that the earliest one's start value stands
        internal override void Apply(float t, int loop)
        {
            float time = t * duration;
            foreach (var c in Enumerable.Reverse(children))
                if (time - c.Key - c.Value.delay < 0f && c.Value.started) c.Value.Goto(0f);
            foreach (var c in children)
            {
                float local = time - c.Key - c.Value.delay;
                if (local >= 0f) c.Value.Goto(local);
            }
        }
    }

    public static class DOTween
    {
        public static bool defaultTimeScaleIndependent;
        internal static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            EngineLoop.Frame += Update;
            EngineLoop.Resetting += () => { active.Clear(); defaultTimeScaleIndependent = false; };
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        internal static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new Tweener<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b));
        }

        internal static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new Tweener<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a)));
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            Tween[] found = Matching(targetOrId);
            foreach (Tween t in found) t.Kill(complete);
            return found.Length;
        }

        public static bool IsTweening(object targetOrId) { return Matching(targetOrId).Length > 0; }

        internal static Tween[] Matching(object targetOrId)
        {
            return active.Where(t => Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId)).ToArray();
        }

        static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.killed) continue;
                float dt = t.isIndependentUpdate ? unscaledDeltaTime : deltaTime;
                if (t.delayDone < t.delay)
                {
                    t.delayDone += dt;
                    if (t.delayDone < t.delay) continue;
                    dt = t.delayDone - t.delay;
                }
                t.Goto(t.position + dt);
                if (t.IsComplete) { t.killed = true; active.Remove(t); }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween { return t.SetLoops(loops, LoopType.Restart); }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween { t.relative = isRelative; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }

        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Insert(s.duration, t); return s; }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Insert(atPosition, t); return s; }

        public static Sequence AppendInterval(this Sequence s, float interval) { s.AddInterval(interval); return s; }

    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { return t; } // tweens play from creation

        public static float Duration(this Tween t, bool includeLoops = true) { return includeLoops ? t.FullDuration : t.duration; }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete && t.loops >= 0) t.Goto(t.FullDuration);
            t.killed = true;
            DOTween.active.Remove(t);
        }
    }

    static class Eases
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1f - (float)Math.Pow(1f - t, 4);
                case Ease.InOutBack:
                    const float s = 1.70158f * 1.525f;
                    return t < 0.5f
                        ? (float)(Math.Pow(2 * t, 2) * ((s + 1) * 2 * t - s)) / 2f
                        : (float)(Math.Pow(2 * t - 2, 2) * ((s + 1) * (t * 2 - 2) + s) + 2) / 2f;
                case Ease.InBounce: return 1f - Bounce(1f - t);
                case Ease.OutBounce: return Bounce(t);
                default: return t;
            }
        }

        static float Bounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
