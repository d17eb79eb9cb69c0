// UniRx stand-in: subjects, reactive properties and operators, with timers on the engine's frame clock.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UniRx
{
    [Serializable]
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    /// <summary>
    /// Only an onNext callback exists here, unlike UniRx, whose subscriptions also have OnError and
    /// OnCompleted. No sequence in this stub ever completes, and First and Timer end only by no
    /// longer calling onNext.
    /// </summary>
    public interface IObservable<T>
    {
        IDisposable Subscribe(Action<T> onNext);
    }

    sealed class Disposer : IDisposable
    {
        Action dispose;
        public Disposer(Action dispose) { this.dispose = dispose; }
        public void Dispose()
        {
            Action d = dispose;
            dispose = null;
            if (d != null) d();
        }
    }

    // A list of subscribers; each is called in subscription order, disposed ones are skipped at once.
    sealed class Observers<T>
    {
        sealed class Entry { public Action<T> onNext; }
        readonly List<Entry> entries = new List<Entry>();

        public IDisposable Add(Action<T> onNext)
        {
            Entry e = new Entry { onNext = onNext };
            entries.Add(e);
            return new Disposer(() => { e.onNext = null; entries.Remove(e); });
        }

        public void Emit(T value)
        {
            foreach (Entry e in entries.ToArray())
            {
                if (e.onNext != null) e.onNext(value);
            }
        }
    }

    sealed class AnonymousObservable<T> : IObservable<T>
    {
        readonly Func<Action<T>, IDisposable> subscribe;
        public AnonymousObservable(Func<Action<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
        public IDisposable Subscribe(Action<T> onNext) { return subscribe(onNext); }
    }

    public class Subject<T> : IObservable<T>
    {
        [NonSerialized] Observers<T> observers;

        public void OnNext(T value)
        {
            if (observers != null) observers.Emit(value);
        }

        public IDisposable Subscribe(Action<T> onNext)
        {
            if (observers == null) observers = new Observers<T>();
            return observers.Add(onNext);
        }
    }

    // The value lives in a serialized field so that Instantiate copies it; subscribers are never copied.
    [Serializable]
    public class ReactiveProperty<T> : IObservable<T>
    {
        [SerializeField] T value;
        [NonSerialized] Observers<T> observers;

        public ReactiveProperty() { }
        public ReactiveProperty(T initialValue) { value = initialValue; }

        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                if (observers != null) observers.Emit(value);
            }
        }

        // Changes only, without the current value first.
        internal IDisposable SubscribeChanges(Action<T> onNext)
        {
            if (observers == null) observers = new Observers<T>();
            return observers.Add(onNext);
        }

        public IDisposable Subscribe(Action<T> onNext)
        {
            IDisposable d = SubscribeChanges(onNext);
            onNext(value);
            return d;
        }

        public override string ToString() { return value == null ? "null" : value.ToString(); }
    }

    [Serializable]
    public class BoolReactiveProperty : ReactiveProperty<bool>
    {
        public BoolReactiveProperty() { }
        public BoolReactiveProperty(bool initialValue) : base(initialValue) { }
    }

    [Serializable]
    public class IntReactiveProperty : ReactiveProperty<int>
    {
        public IntReactiveProperty() { }
        public IntReactiveProperty(int initialValue) : base(initialValue) { }
    }

    [Serializable]
    public class LongReactiveProperty : ReactiveProperty<long>
    {
        public LongReactiveProperty() { }
        public LongReactiveProperty(long initialValue) : base(initialValue) { }
    }

    public static class Observable
    {
        // Timers run on PlayerLoopHooks.Timers, each frame adding Time.deltaTime; none counts the frame it was made in.
        sealed class FrameTimer
        {
            public double due, period, elapsed;
            public int madeInFrame;
            public long count;
            public Action<long> onNext;
        }

        static readonly List<FrameTimer> timers = new List<FrameTimer>();
        static bool hooked;

        static void Tick()
        {
            foreach (FrameTimer t in timers.ToArray())
            {
                if (t.onNext == null || t.madeInFrame == Time.frameCount) continue;
                t.elapsed += Time.deltaTime;
                if (t.elapsed + 1e-5 < t.due) continue;
                Action<long> onNext = t.onNext;
                if (t.period > 0)
                {
                    t.elapsed -= t.period;
                    t.due = t.period;
                }
                else
                {
                    t.onNext = null;
                    timers.Remove(t);
                }
                try { onNext(t.count++); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static IObservable<long> MakeTimer(double due, double period)
        {
            if (!hooked)
            {
                hooked = true;
                PlayerLoopHooks.Timers += Tick;
                // Every pending timer is dropped when a scene unloads, unlike UniRx, whose Timer
                // and Interval keep running until their subscription is disposed.
                PlayerLoopHooks.SceneUnloaded += () =>
                {
                    foreach (FrameTimer t in timers) t.onNext = null;
                    timers.Clear();
                };
            }
            return new AnonymousObservable<long>(onNext =>
            {
                FrameTimer t = new FrameTimer { due = due, period = period, madeInFrame = Time.frameCount, onNext = onNext };
                timers.Add(t);
                return new Disposer(() => { t.onNext = null; timers.Remove(t); });
            });
        }

        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return MakeTimer(dueTime.TotalSeconds, 0);
        }

        public static IObservable<long> Interval(TimeSpan period)
        {
            double p = Math.Max(period.TotalSeconds, 1e-4);
            return MakeTimer(p, p);
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return new AnonymousObservable<T>(onNext => source.Subscribe(x => { if (predicate(x)) onNext(x); }));
        }

        public static IObservable<T> First<T>(this IObservable<T> source)
        {
            return new AnonymousObservable<T>(onNext =>
            {
                bool done = false;
                IDisposable upstream = null;
                upstream = source.Subscribe(x =>
                {
                    if (done) return;
                    done = true;
                    if (upstream != null) upstream.Dispose();
                    onNext(x);
                });
                if (done) upstream.Dispose();
                return upstream;
            });
        }

        // Lets a value through, then drops values until dueTime has passed on the frame clock (Time.time).
        public static IObservable<T> ThrottleFirst<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return new AnonymousObservable<T>(onNext =>
            {
                double last = double.NegativeInfinity;
                return source.Subscribe(x =>
                {
                    double now = Time.time;
                    if (now >= last && now - last < dueTime.TotalSeconds) return;
                    last = now;
                    onNext(x);
                });
            });
        }

        public static IObservable<T> SkipLatestValueOnSubscribe<T>(this ReactiveProperty<T> source)
        {
            return new AnonymousObservable<T>(source.SubscribeChanges);
        }

        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return new AnonymousObservable<Unit>(onNext =>
            {
                UnityEngine.Events.UnityAction handler = () => onNext(Unit.Default);
                button.onClick.AddListener(handler);
                return new Disposer(() => button.onClick.RemoveListener(handler));
            });
        }

        // The current isOn first, then each change.
        public static IObservable<bool> OnValueChangedAsObservable(this Toggle toggle)
        {
            return new AnonymousObservable<bool>(onNext =>
            {
                UnityEngine.Events.UnityAction<bool> handler = x => onNext(x);
                toggle.onValueChanged.AddListener(handler);
                onNext(toggle.isOn);
                return new Disposer(() => toggle.onValueChanged.RemoveListener(handler));
            });
        }
    }
}
