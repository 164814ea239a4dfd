// Stands in for Solleren.IteratorTasks: cold tasks over coroutines, stepped by their owner.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Solleren.IteratorTasks
{
	public class Task
	{
		readonly Func<IEnumerator> start;
		readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
		readonly List<Action<Task>> callbacks = new List<Action<Task>>();
		bool started;

		public Task(Func<IEnumerator> routine)
		{
			start = routine;
		}

		protected Task()
		{
		}

		protected virtual IEnumerator Run()
		{
			return start();
		}

		public bool IsDone { get; private set; }

		/// <summary>True only when the routine ran to its end without an exception.</summary>
		public bool IsCompleted { get { return IsDone && Exception == null; } }

		public bool IsFaulted { get { return Exception != null; } }

		public Exception Exception { get; private set; }

		public Task OnComplete(Action<Task> callback)
		{
			if (IsDone) callback(this);
			else callbacks.Add(callback);
			return this;
		}

		/// <summary>Starts the task on its first call and runs it up to its next yield; false once it is done.</summary>
		public bool Step()
		{
			if (IsDone) return false;
			try
			{
				if (!started)
				{
					started = true;
					routines.Push(Run());
				}
				while (routines.Count > 0)
				{
					var routine = routines.Peek();
					if (!routine.MoveNext())
					{
						routines.Pop();
						continue;
					}
					var nested = routine.Current as IEnumerator;
					if (nested == null) return true;
					routines.Push(nested);
				}
			}
			catch (Exception e)
			{
				Exception = e;
			}
			IsDone = true;
			foreach (var callback in callbacks) callback(this);
			callbacks.Clear();
			return false;
		}

		/// <summary>Runs this task, then, if it succeeded, the task that next returns; a fault passes on.</summary>
		public Task ContinueWithTask(Func<Task> next)
		{
			return new Task(() => Then(next, null));
		}

		public Task<U> ContinueWithTask<U>(Func<Task<U>> next)
		{
			return new Task<U>(done => Then(next, t => done(((Task<U>)t).Result)));
		}

		IEnumerator Then(Func<Task> next, Action<Task> done)
		{
			while (Step()) yield return null;
			if (IsFaulted) throw Exception;
			var second = next();
			while (second.Step()) yield return null;
			if (second.IsFaulted) throw second.Exception;
			if (done != null) done(second);
		}
	}

	public class Task<T> : Task
	{
		readonly Func<Action<T>, IEnumerator> start;

		public Task(Func<Action<T>, IEnumerator> routine)
		{
			start = routine;
		}

		protected override IEnumerator Run()
		{
			return start(result => Result = result);
		}

		public T Result { get; private set; }

		public Task<T> OnComplete(Action<Task<T>> callback)
		{
			base.OnComplete(t => callback(this));
			return this;
		}
	}
}
