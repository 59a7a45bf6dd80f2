/*
 * ValueTask counterparts of task, visible only inside this assembly because the class is internal.
 * Each overload blocks on a ValueTask-returning delegate through the wait and result helpers
 * imported from ext_vtask. The error-capturing variants follow the same rules as in task: TryExec
 * and CatchExec always pass OperationCanceledException on. The critical forms either build work
 * for task.AsCritical and task.Execute_AsCritical, or run it on the thread pool and wrap the
 * OnCriticalRunCompleted continuation back into a ValueTask.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

//*************************************************************************************************************

namespace bratalio
{
	using static bratalio.__.ext_vtask;

	//*********************************************************************************************************
	//*********************************************************************************************************

	internal static class vtask
	{
	//*********************************************************************************************************
	//*********************************************************************************************************

	#region PublicMethods

	//********************************************************************
	public static void Wait(Func<ValueTask> actionA)
	{
		// Wait and Execute behave the same: both check the delegate and then call wait.
		Ensure.NonNull(actionA);

		wait(actionA);
	}

	//********************************************************************
	public static R Result<R>(Func<ValueTask<R>> actionA)
	{
		// Result and the generic Execute likewise both go through result.
		Ensure.NonNull(actionA);

		return result(actionA);
	}

	//********************************************************************
	public static void Execute(Func<ValueTask> actionA)
	{
		Ensure.NonNull(actionA);

		wait(actionA);
	}

	//********************************************************************
	public static R Execute<R>(Func<ValueTask<R>> functionA)
	{
		Ensure.NonNull(functionA);

		return result(functionA);
	}

	//********************************************************************
	public static bool TryExec(out Exception error, Func<ValueTask> actionA)
	{
		Ensure.NonNull(actionA);

		// wait runs inside the try, so anything it throws except cancellation, including failures
		// of the delegate, is captured.
		try
		{
			wait(actionA);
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
	public static R TryExec<R>(out Exception error, Func<ValueTask<R>> functionA)
	{
		Ensure.NonNull(functionA);

		try
		{
			// The local named result hides the imported result helper throughout this method, so
			// the call goes through the public Result, which repeats the null check and then calls
			// the helper.
			var result = bratalio.vtask.Result(functionA);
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
	public static Exception CatchExec(Func<ValueTask> actionA)
	{
		Ensure.NonNull(actionA);

		try
		{
			wait(actionA);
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
	public static Exception CatchExec<R>(out R result, Func<ValueTask<R>> functionA)
	{
		Ensure.NonNull(functionA);

		try
		{
			// The out parameter named result hides the imported helper here, so the public Result
			// is called instead.
			result = bratalio.vtask.Result(functionA);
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
	public static void AsCritical(Func<ValueTask> actionA)
	{ task.Execute_AsCritical(() => wait(actionA)); }

	//********************************************************************
	[fatal_error_on_failure]
	public static R AsCritical<R>(Func<ValueTask<R>> functionA)
	{ return task.Execute_AsCritical(() => result(functionA)); }

	//********************************************************************
	[fatal_error_on_failure]
	public static bool AsCritical(bool allowCancellation,
		Func<ValueTask> actionA)
	{
		Ensure.NonNull(actionA);

		return task.AsCritical(async () =>
		{
			// A ValueTask is a struct and cannot be null, so unlike task there is no null check on
			// what the delegate returns.
			var task = actionA();

			if(allowCancellation == false)
			{
				// The ValueTask is awaited exactly once on every path, as a ValueTask must not be
				// consumed twice.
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
		Func<ValueTask<R>> functionA)
		where R: class
	{
		Ensure.NonNull(functionA);

		return task.AsCritical(async () =>
		{
			var task = functionA();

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
		Func<ValueTask<R>> functionA)
		where R: struct
	{
		Ensure.NonNull(functionA);

		return task.AsCritical(async () =>
		{
			var task = functionA();

			if(allowCancellation == false)
			{
				// The cast gives the lambda the return type R?, which the null in the cancellation
				// branch requires.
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
	public static ValueTask RunAsCritical(Action action)
	{
		Ensure.NonNull(action);

		// Task.Run works with Task, so the continuation is converted with AsValueTask only at the
		// end; the ValueTask completes when OnCriticalRunCompleted has run.
		return Task.Run(action)
			.ContinueWith(OnCriticalRunCompleted)
			.AsValueTask();
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static ValueTask<R> RunAsCritical<R>(Func<R> function)
	{
		Ensure.NonNull(function);

		return Task.Run(function)
			.ContinueWith(OnCriticalRunCompleted)
			.AsValueTask();
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static ValueTask RunAsCritical(Func<ValueTask> actionA)
	{
		Ensure.NonNull(actionA);

		// wait blocks a pool thread until the delegate's ValueTask ends, so Task.Run receives a
		// plain Action.
		return Task.Run(() => wait(actionA))
			.ContinueWith(OnCriticalRunCompleted)
			.AsValueTask();
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static ValueTask<R> RunAsCritical<R>(Func<ValueTask<R>> functionA)
	{
		Ensure.NonNull(functionA);

		return Task.Run(() => result(functionA))
			.ContinueWith(OnCriticalRunCompleted)
			.AsValueTask();
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static ValueTask<bool> RunAsCritical(bool allowCancellation,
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
				// Same rule as in task: cancellation becomes false when allowed, otherwise it is
				// rethrown to the continuation.
				if(allowCancellation == false)
				{ throw; }

				return false;
			}

		}).ContinueWith(OnCriticalRunCompleted)
			.AsValueTask();
	}

	//********************************************************************
	/// <returns><c>null</c>, if canceled</returns>
	[fatal_error_on_failure]
	public static ValueTask<R> RunAsCritical<R>(bool allowCancellation,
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

		}).ContinueWith(OnCriticalRunCompleted)
			.AsValueTask();
	}

	//********************************************************************
	/// <returns><c>null</c>, if canceled</returns>
	[fatal_error_on_failure]
	public static ValueTask<R?> RunAsCriticalV<R>(bool allowCancellation,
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

		}).ContinueWith(OnCriticalRunCompleted)
			.AsValueTask();
	}

	//********************************************************************
	[fatal_error_on_failure]
	public static ValueTask<bool> RunAsCritical(bool allowCancellation,
		Func<ValueTask> actionA)
	{
		Ensure.NonNull(actionA);

		// Task.Run unwraps the async lambda, so the continuation receives the lambda's Task<bool>.
		return Task.Run(async () =>
		{
			var task = actionA();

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

		}).ContinueWith(OnCriticalRunCompleted)
			.AsValueTask();
	}

	//********************************************************************
	/// <returns><c>null</c>, if canceled</returns>
	[fatal_error_on_failure]
	public static ValueTask<R> RunAsCritical<R>(bool allowCancellation,
		Func<ValueTask<R>> functionA)
		where R: class
	{
		Ensure.NonNull(functionA);

		return Task.Run(async () =>
		{
			var task = functionA();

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

		}).ContinueWith(OnCriticalRunCompleted)
			.AsValueTask();
	}

	//********************************************************************
	/// <returns><c>null</c>, if canceled</returns>
	[fatal_error_on_failure]
	public static ValueTask<R?> RunAsCriticalV<R>(bool allowCancellation,
		Func<ValueTask<R>> functionA)
		where R: struct
	{
		Ensure.NonNull(functionA);

		return Task.Run(async () =>
		{
			var task = functionA();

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

		}).ContinueWith(OnCriticalRunCompleted)
			.AsValueTask();
	}

	#endregion
	//********************************************************************
	}

	//*********************************************************************************************************
	//*********************************************************************************************************
}
