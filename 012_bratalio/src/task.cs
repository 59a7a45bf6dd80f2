/*
 * Runs delegates synchronously on the calling thread. Task-returning delegates are blocked on with
 * GetAwaiter().GetResult(), so the original exception surfaces rather than an AggregateException.
 * Execute lets every exception out. TryExec and CatchExec capture any exception except
 * OperationCanceledException, which they always rethrow. AsCritical and RunAsCritical pass work to
 * Execute_AsCritical or to the OnCriticalRunCompleted continuation, and their allowCancellation
 * overloads turn a cancellation into false or null instead of an exception.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

//*************************************************************************************************************

namespace bratalio
{
	//*********************************************************************************************************
	//*********************************************************************************************************

	public static partial class task
	{
	//*********************************************************************************************************
	//*********************************************************************************************************

	#region PublicMethods

	//********************************************************************
	public static void Execute(Action action)
	{
		Ensure.NonNull(action);

		action();
	}

	//********************************************************************
	public static void Execute(Func<Task> actionA)
	{
		Ensure.NonNull(actionA);

		Task task = actionA();
		// A Task-returning delegate can itself return null; that is checked before blocking on it.
		Ensure.NonNull(task);

		// Blocks the calling thread until the task ends; if the task's continuation needs this
		// same thread's synchronization context, it cannot run while the thread waits.
		task.GetAwaiter().GetResult();
	}

	//********************************************************************
	public static R Execute<R>(Func<R> function)
	{
		Ensure.NonNull(function);

		return function();
	}

	//********************************************************************
	public static R Execute<R>(Func<Task<R>> functionA)
	{
		Ensure.NonNull(functionA);

		Task<R> task = functionA();
		Ensure.NonNull(task);

		return task.GetAwaiter().GetResult();
	}

	//********************************************************************
	public static bool TryExec(out Exception error, Action action)
	{
		// The delegate check sits outside the try, so a null delegate is thrown to the caller
		// instead of being returned in error.
		Ensure.NonNull(action);

		try
		{
			action();
			error = null;
			return true;
		}
		catch(OperationCanceledException)
		{
			// Rethrown with throw; so the stack is kept and callers still see cancellation as an
			// exception.
			throw;
		}
		catch(Exception e)
		{
			error = e;
			return false;
		}
	}

	//********************************************************************
	public static bool TryExec(out Exception error, Func<Task> actionA)
	{
		Ensure.NonNull(actionA);

		try
		{
			Task task = actionA();
			// This check runs inside the try, so a null returned task ends up in error with false
			// rather than being thrown.
			Ensure.NonNull(task);

			task.GetAwaiter().GetResult();
			error = null;
			return true;
		}
		catch(OperationCanceledException)
		{
			throw;
		}
		catch(Exception e)
		{
			error = e;
			return false;
		}
	}

	//********************************************************************
	public static R TryExec<R>(out Exception error, Func<R> function)
	{
		Ensure.NonNull(function);

		try
		{
			R result = function();
			error = null;
			return result;
		}
		catch(OperationCanceledException)
		{
			throw;
		}
		catch(Exception e)
		{
			error = e;
			// On failure the result is default(R), e.g. 0 or null, so callers must look at error
			// to tell a failure from a real default value.
			return default;
		}
	}

	//********************************************************************
	public static R TryExec<R>(out Exception error, Func<Task<R>> functionA)
	{
		Ensure.NonNull(functionA);

		try
		{
			Task<R> task = functionA();
			Ensure.NonNull(task);

			R result = task.GetAwaiter().GetResult();
			error = null;
			return result;
		}
		catch(OperationCanceledException)
		{
			throw;
		}
		catch(Exception e)
		{
			error = e;
			return default;
		}
	}

	//********************************************************************
	public static Exception CatchExec(Action action)
	{
		Ensure.NonNull(action);

		try
		{
			action();
			return null;
		}
		catch(OperationCanceledException)
		{
			throw;
		}
		catch(Exception e)
		{
			// Returns the exception instead of a flag; null means the action completed.
			return e;
		}
	}

	//********************************************************************
	public static Exception CatchExec(Func<Task> actionA)
	{
		Ensure.NonNull(actionA);

		try
		{
			Task task = actionA();
			Ensure.NonNull(task);

			task.GetAwaiter().GetResult();
			return null;
		}
		catch(OperationCanceledException)
		{
			throw;
		}
		catch(Exception e)
		{
			return e;
		}
	}

	//********************************************************************
	public static Exception CatchExec<R>(out R result, Func<R> function)
	{
		Ensure.NonNull(function);

		try
		{
			result = function();
			return null;
		}
		catch(OperationCanceledException)
		{
			throw;
		}
		catch(Exception e)
		{
			// result is assigned on every path, as an out parameter requires, and is default(R)
			// when an exception is caught.
			result = default;
			return e;
		}
	}

	//********************************************************************
	public static Exception CatchExec<R>(out R result, Func<Task<R>> functionA)
	{
		Ensure.NonNull(functionA);

		try
		{
			Task<R> task = functionA();
			Ensure.NonNull(task);

			result = task.GetAwaiter().GetResult();
			return null;
		}
		catch(OperationCanceledException)
		{
			throw;
		}
		catch(Exception e)
		{
			result = default;
			return e;
		}
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static void AsCritical(Func<Task> actionA)
	{ task.Execute_AsCritical(actionA); }

	//********************************************************************
	[fatal_error_on_failure]
	public static R AsCritical<R>(Func<Task<R>> functionA)
	{ return task.Execute_AsCritical(functionA); }

	//********************************************************************
	[fatal_error_on_failure]
	public static bool AsCritical(bool allowCancellation, Func<Task> actionA)
	{
		Ensure.NonNull(actionA);

		// The async lambda returns Task<bool>, so this call resolves to
		// AsCritical<R>(Func<Task<R>>) with R as bool and goes through Execute_AsCritical.
		return task.AsCritical(async () =>
		{
			Task task = actionA();
			Ensure.NonNull(task);

			// Without allowCancellation, a cancellation leaves the lambda as an exception for
			// Execute_AsCritical; with it, the lambda ends with false.
			if(allowCancellation == false)
			{
				await task;
			}
			else
			{
				try
				{ await task; }
				catch(OperationCanceledException)
				{ return false; }
			}

			return true;
		});
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static R AsCritical<R>(bool allowCancellation,
		Func<Task<R>> functionA)
		where R: class
	{
		Ensure.NonNull(functionA);

		return task.AsCritical(async () =>
		{
			Task<R> task = functionA();
			Ensure.NonNull(task);

			if(allowCancellation == false)
			{
				return await task;
			}
			else
			{
				try
				{ return await task; }
				catch(OperationCanceledException)
				{ return null; }
			}
		});
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static R? AsCriticalV<R>(bool allowCancellation,
		Func<Task<R>> functionA)
		where R: struct
	{
		Ensure.NonNull(functionA);

		return task.AsCritical(async () =>
		{
			Task<R> task = functionA();
			Ensure.NonNull(task);

			if(allowCancellation == false)
			{
				// The cast gives the lambda the return type R?, which the null of the cancellation
				// branch needs.
				return (R?)await task;
			}
			else
			{
				try
				{ return await task; }
				catch(OperationCanceledException)
				{ return null; }
			}
		});
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static Task RunAsCritical(Action action)
	{
		Ensure.NonNull(action);

		// The returned task is the continuation, not the Task.Run task, so its completion and
		// result are whatever OnCriticalRunCompleted produces.
		return Task.Run(action)
			.ContinueWith(OnCriticalRunCompleted);
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static Task<R> RunAsCritical<R>(Func<R> function)
	{
		Ensure.NonNull(function);

		return Task.Run(function)
			.ContinueWith(OnCriticalRunCompleted);
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static Task RunAsCritical(Func<Task> actionA)
	{
		Ensure.NonNull(actionA);

		// The delegate's task is blocked on inside the pool thread, so Task.Run receives a plain
		// Action and no task unwrapping takes place.
		return Task.Run(() =>
		{
			Task task = actionA();
			Ensure.NonNull(task);

			task.GetAwaiter().GetResult();

		}).ContinueWith(OnCriticalRunCompleted);
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static Task<R> RunAsCritical<R>(Func<Task<R>> functionA)
	{
		Ensure.NonNull(functionA);

		return Task.Run(() =>
		{
			Task<R> task = functionA();
			Ensure.NonNull(task);

			return task.GetAwaiter().GetResult();

		}).ContinueWith(OnCriticalRunCompleted);
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static Task<bool> RunAsCritical(bool allowCancellation,
		Action action)
	{
		Ensure.NonNull(action);

		return Task.Run(() =>
		{
			try
			{
				action();
				return true;
			}
			catch(OperationCanceledException)
			{
				// Cancellation gives false only when allowed; otherwise it is rethrown and reaches
				// OnCriticalRunCompleted through the antecedent task.
				if(allowCancellation == false)
				{ throw; }

				return false;
			}

		}).ContinueWith(OnCriticalRunCompleted);
	}

	//********************************************************************
	/// <returns><c>null</c>, if canceled</returns>
	[fatal_error_on_failure]
	public static Task<R> RunAsCritical<R>(bool allowCancellation,
		Func<R> function)
		where R: class
	{
		Ensure.NonNull(function);

		return Task.Run(() =>
		{
			try
			{ return function(); }
			catch(OperationCanceledException)
			{
				if(allowCancellation)
				{ return null; }

				throw;
			}

		}).ContinueWith(OnCriticalRunCompleted);
	}

	//********************************************************************
	/// <returns><c>null</c>, if canceled</returns>
	[fatal_error_on_failure]
	public static Task<R?> RunAsCriticalV<R>(bool allowCancellation,
		Func<R> function)
		where R: struct
	{
		Ensure.NonNull(function);

		return Task.Run(() =>
		{
			try
			{ return (R?)function(); }
			catch(OperationCanceledException)
			{
				if(allowCancellation)
				{ return null; }

				throw;
			}

		}).ContinueWith(OnCriticalRunCompleted);
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static Task<bool> RunAsCritical(bool allowCancellation,
		Func<Task> actionA)
	{
		Ensure.NonNull(actionA);

		// Task.Run unwraps the async lambda, so the antecedent seen by OnCriticalRunCompleted is
		// the lambda's own Task<bool>.
		return Task.Run(async () =>
		{
			Task task = actionA();
			Ensure.NonNull(task);

			if(allowCancellation == false)
			{
				await task;
			}
			else
			{
				try
				{ await task; }
				catch(OperationCanceledException)
				{ return false; }
			}

			return true;

		}).ContinueWith(OnCriticalRunCompleted);
	}

	//********************************************************************
	/// <returns><c>null</c>, if canceled</returns>
	[fatal_error_on_failure]
	public static Task<R> RunAsCritical<R>(bool allowCancellation,
		Func<Task<R>> functionA)
		where R: class
	{
		Ensure.NonNull(functionA);

		return Task.Run(async () =>
		{
			Task<R> task = functionA();
			Ensure.NonNull(task);

			if(allowCancellation == false)
			{
				return await task;
			}
			else
			{
				try
				{ return await task; }
				catch(OperationCanceledException)
				{ return null; }
			}

		}).ContinueWith(OnCriticalRunCompleted);
	}

	//********************************************************************
	/// <returns><c>null</c>, if canceled</returns>
	[fatal_error_on_failure]
	public static Task<R?> RunAsCriticalV<R>(bool allowCancellation,
		Func<Task<R>> functionA)
		where R: struct
	{
		Ensure.NonNull(functionA);

		return Task.Run(async () =>
		{
			Task<R> task = functionA();
			Ensure.NonNull(task);

			if(allowCancellation == false)
			{
				return (R?)await task;
			}
			else
			{
				try
				{ return await task; }
				catch(OperationCanceledException)
				{ return null; }
			}

		}).ContinueWith(OnCriticalRunCompleted);
	}

	#endregion
	//********************************************************************
	}

	//*********************************************************************************************************
	//*********************************************************************************************************
}
