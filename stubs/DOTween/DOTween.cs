// DOTween stand-in: tweens and sequences advanced each frame by Time.deltaTime on the engine's frame clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InCubic, OutCubic, InOutCubic, OutBack, InExpo }

    public enum LoopType { Restart, Yoyo }

    public static class DOTween
    {
        static readonly List<Tween> live = new List<Tween>();
        static bool hooked;

        public static void Init()
        {
            if (hooked) return;
            hooked = true;
            PlayerLoopHooks.Tweens += Tick;
            // Every live tween is killed when a scene unloads, even one whose target still exists;
            // real DOTween keeps tweens running across scene changes and only drops those whose
            // targets were destroyed.
            PlayerLoopHooks.SceneUnloaded += () =>
            {
                foreach (Tween t in live) t.alive = false;
                live.Clear();
            };
        }

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween t)
        {
            Init();
            live.Add(t);
        }

        internal static void Remove(Tween t) { live.Remove(t); }

        static void Tick()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in live.ToArray())
            {
                if (!t.alive) continue;
                try
                {
                    if (t.TargetDestroyed()) t.Kill();
                    else t.Goto(t.elapsed + dt, true);
                }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // Acts on the running tweens (not those inside a sequence) whose target is the given object.
        internal static int ForTarget(object target, Action<Tween> action)
        {
            int n = 0;
            foreach (Tween t in live.ToArray())
            {
                if (t.alive && ReferenceEquals(t.target, target)) { action(t); n++; }
            }
            return n;
        }
    }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal float elapsed;
        internal bool alive = true, completed;
        internal Sequence parent;
        internal TweenCallback onUpdate, onComplete;

        protected Tween() { DOTween.Add(this); }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal virtual bool TargetDestroyed() { return !ReferenceEquals(target, null) && target == null; }

        // Moves to total time `to`: sets the value, then OnUpdate, then (once, at the end) OnComplete.
        // The callbacks flag tells whether a sequence's inner callbacks fire.
        internal void Goto(float to, bool callbacks)
        {
            if (completed) return;
            elapsed = to;
            bool end = loops >= 0 && elapsed >= FullDuration - 1e-5f;
            int loop;
            float t;
            if (end)
            {
                loop = Math.Max(loops, 1) - 1;
                t = 1f;
            }
            else if (duration <= 0f)
            {
                loop = 0;
                t = 1f;
            }
            else
            {
                loop = (int)(elapsed / duration);
                t = (elapsed - loop * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            Apply(t, loop, callbacks);
            if (onUpdate != null) onUpdate();
            if (!end) return;
            completed = true;
            if (parent == null) { alive = false; DOTween.Remove(this); }
            if (onComplete != null) onComplete();
        }

        internal abstract void Apply(float t, int loop, bool callbacks);

        // Restarts from the beginning (used by a looping sequence on its inner tweens).
        internal virtual void Rewind() { completed = false; elapsed = 0; }

        public void Kill(bool complete = false)
        {
            if (!alive) return;
            if (complete) Complete(true);
            alive = false;
            DOTween.Remove(this);
        }

        public void Complete() { Complete(false); }

        public void Complete(bool withCallbacks)
        {
            if (!alive || completed || loops < 0) return;
            Goto(FullDuration, withCallbacks);
        }
    }

    public abstract class Tweener : Tween { }

    // Tweens one value from where it is when first updated to an end value (or, for punches, around it).
    sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T endValue;
        T startValue;
        bool started;

        public ValueTweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Apply(float t, int loop, bool callbacks)
        {
            if (!started) { started = true; startValue = getter(); }
            setter(lerp(startValue, endValue, Eases.Evaluate(ease, t)));
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Step
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        readonly List<Step> steps = new List<Step>();
        float lastStart, lastTime = -1f;

        internal Sequence() { ease = Ease.Linear; }

        internal override bool TargetDestroyed()
        {
            foreach (Step s in steps)
            {
                if (s.tween != null && s.tween.TargetDestroyed()) return true;
            }
            return false;
        }

        Sequence Insert(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                tween.parent = this;
                DOTween.Remove(tween);
                if (tween.loops >= 0) duration = Math.Max(duration, at + tween.FullDuration);
            }
            steps.Add(new Step { at = at, tween = tween, callback = callback });
            return this;
        }

        public Sequence Append(Tween t) { lastStart = duration; return Insert(duration, t, null); }

        public Sequence Join(Tween t) { return Insert(lastStart, t, null); }

        public Sequence AppendInterval(float interval) { lastStart = duration; duration += interval; return this; }

        public Sequence AppendCallback(TweenCallback callback) { lastStart = duration; return Insert(duration, null, callback); }

        internal override void Apply(float t, int loop, bool callbacks)
        {
            float time = t * duration;
            if (time < lastTime)
            {
                foreach (Step s in steps)
                {
                    s.done = false;
                    if (s.tween != null) s.tween.Rewind();
                }
            }
            lastTime = time;
            foreach (Step s in steps)
            {
                if (s.done || time < s.at) continue;
                if (s.tween == null)
                {
                    s.done = true;
                    if (callbacks) s.callback();
                    continue;
                }
                float local = time - s.at;
                if (local >= s.tween.FullDuration) { local = s.tween.FullDuration; s.done = true; }
                s.tween.Goto(local, callbacks);
            }
        }

        internal override void Rewind()
        {
            base.Rewind();
            lastTime = -1f;
            foreach (Step s in steps)
            {
                s.done = false;
                if (s.tween != null) s.tween.Rewind();
            }
        }
    }

    static class Eases
    {
        public static float Evaluate(Ease ease, float t)
        {
            float u = 1f - t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - u * u * u;
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * u * u * u;
                case Ease.OutBack: return 1f - u * u * (2.70158f * u - 1.70158f);
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
                default: return 1f - u * u;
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

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // Tweens play as soon as they are made.
        public static T Play<T>(this T t) where T : Tween { return t; }
    }
}
