// Stand-in for UniRx (not its code): the members the game calls, handed on to System.Reactive where it has them.
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace UniRx
{
	public class Subject<T> : ISubject<T>
	{
		readonly System.Reactive.Subjects.Subject<T> subject = new System.Reactive.Subjects.Subject<T>();

		public void OnNext(T value) => subject.OnNext(value);
		public void OnError(Exception error) => subject.OnError(error);
		public void OnCompleted() => subject.OnCompleted();
		public IDisposable Subscribe(IObserver<T> observer) => subject.Subscribe(observer);
	}

	public static class Observer
	{
		public static IObserver<T> Create<T>(Action<T> onNext) => System.Reactive.Observer.Create(onNext);
		public static IObserver<T> Create<T>(Action<T> onNext, Action<Exception> onError) => System.Reactive.Observer.Create(onNext, onError);
	}

	public static class Observable
	{
		public static IObservable<TResult> Cast<TSource, TResult>(this IObservable<TSource> source) => source.Select(value => (TResult)(object)value);
	}

	// Pushes its current value to each new subscriber, then each change.
	public class FloatReactiveProperty : IObservable<float>
	{
		readonly BehaviorSubject<float> subject;

		public FloatReactiveProperty(float initialValue)
		{
			subject = new BehaviorSubject<float>(initialValue);
		}

		public float Value
		{
			get => subject.Value;
			set { if (value != subject.Value) subject.OnNext(value); }
		}

		public IDisposable Subscribe(IObserver<float> observer) => subject.Subscribe(observer);
	}
}
