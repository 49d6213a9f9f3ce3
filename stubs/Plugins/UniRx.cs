// Stand-in for the UniRx plug-in, written for this project from its callers: only the members the scripts use.
// IObservable/IObserver live in namespace UniRx, as UniRx had them on Unity's old .NET profile.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public interface IObserver<T>
    {
        void OnNext(T value);
    }

    public interface IObservable<T>
    {
        IDisposable Subscribe(IObserver<T> observer);
    }

    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    class ActionObserver<T> : IObserver<T>
    {
        readonly Action<T> onNext;
        public ActionObserver(Action<T> onNext) { this.onNext = onNext; }
        public void OnNext(T value) => onNext(value);
    }

    class Disposer : IDisposable
    {
        Action dispose;
        public Disposer(Action dispose) { this.dispose = dispose; }
        public void Dispose() { dispose?.Invoke(); dispose = null; }
    }

    public class Subject<T> : IObservable<T>, IObserver<T>
    {
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();

        /// <summary>Observers hear values in the order they subscribed; one that unsubscribes while a value is being
        /// sent does not hear it.</summary>
        public void OnNext(T value)
        {
            foreach (var o in observers.ToArray())
                if (observers.Contains(o)) o.OnNext(value);
        }

        public virtual IDisposable Subscribe(IObserver<T> observer)
        {
            observers.Add(observer);
            return new Disposer(() => observers.Remove(observer));
        }
    }

    /// <summary>A new subscriber hears the current value first; setting an equal value sends nothing.</summary>
    public class ReactiveProperty<T> : IObservable<T>
    {
        readonly Subject<T> subject = new Subject<T>();
        T value;

        public ReactiveProperty() { }
        public ReactiveProperty(T initialValue) { value = initialValue; }

        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                SetValueAndForceNotify(value);
            }
        }

        public void SetValueAndForceNotify(T value)
        {
            this.value = value;
            subject.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            var d = subject.Subscribe(observer);
            observer.OnNext(value);
            return d;
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => source.Subscribe(new ActionObserver<T>(onNext));

        public static IObservable<T> AsObservable<T>(this IObservable<T> source) => new Relay<T>(source.Subscribe);

        /// <summary>Each value is sent again after dueTime of game time.</summary>
        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return new Relay<T>(observer => source.Subscribe(value => DelayRunner.After((float)dueTime.TotalSeconds, () => observer.OnNext(value))));
        }

        class Relay<T> : IObservable<T>
        {
            readonly Func<IObserver<T>, IDisposable> subscribe;
            public Relay(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
            public IDisposable Subscribe(IObserver<T> observer) => subscribe(observer);
        }
    }

    /// <summary>Runs the delayed values on the engine's frames (scaled time).</summary>
    class DelayRunner : MonoBehaviour
    {
        static DelayRunner instance;

        public static void After(float seconds, Action action)
        {
            if (instance == null)
            {
                var go = new GameObject("UniRx.DelayRunner");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DelayRunner>();
            }
            instance.StartCoroutine(Wait(seconds, action));
        }

        static System.Collections.IEnumerator Wait(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
