/*
 * Creates unstarted threads with an optional priority and with cultures copied from the creating
 * thread, and wraps sleeping, joining and starting. SetNullAndJoin waits for a thread held in a
 * shared variable and clears that variable only once the thread has ended. None of the Create
 * overloads start the thread, so Start must follow.
 */
using System;
using System.Threading;

//*************************************************************************************************************

namespace bratalio
{
	//*********************************************************************************************************
	//*********************************************************************************************************

	public static class thread
	{
	//*********************************************************************************************************
	//*********************************************************************************************************

	#region PublicMethods

	//********************************************************************
	public const int PollInterval = 100;
	/// <summary>
	/// Poll intervals in milliseconds; within this class only PollInterval is used, by PollDelay.
	/// </summary>
	public const int EnlargedPollInterval = 250;

	//********************************************************************
	public static Thread Create(ThreadStart start)
	{ return new Thread(start); }

	//********************************************************************
	public static Thread Create(ThreadStart start,
		ThreadPriority? priority)
	{
		// A new thread has the runtime's default priority, and a null priority leaves it that way.
		var thread = new Thread(start);

		if(priority != null)
		{ thread.Priority = priority.Value; }

		return thread;
	}

	//********************************************************************
	public static Thread Create(ThreadStart start,
		bool inheritCultures)
	{
		var thread = new Thread(start);

		if(inheritCultures)
		{
			// Copied from the thread that calls Create at creation time, not from the thread that
			// later starts it; later changes on the creator are not followed.
			thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
		}

		return thread;
	}

	//********************************************************************
	public static Thread Create(ThreadStart start,
		bool inheritCulture,
		bool inheritUICulture)
	{
		var thread = new Thread(start);

		// Each culture can be copied on its own; for example, false then true copies only the UI
		// culture used for resource lookup.
		if(inheritCulture)
		{ thread.CurrentCulture = Thread.CurrentThread.CurrentCulture; }

		if(inheritUICulture)
		{ thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture; }

		return thread;
	}

	//********************************************************************
	public static Thread Create(ThreadStart start,
		ThreadPriority? priority,
		[def_true] bool inheritCultures)
	{
		// Priority and cultures are both applied before the caller starts the thread.
		var thread = new Thread(start);

		if(priority != null)
		{ thread.Priority = priority.Value; }

		if(inheritCultures)
		{
			thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
		}

		return thread;
	}

	//********************************************************************
	public static Thread Create(ThreadStart start,
		ThreadPriority? priority,
		[def_true] bool inheritCulture,
		[def_true] bool inheritUICulture)
	{
		var thread = new Thread(start);

		if(priority != null)
		{ thread.Priority = priority.Value; }

		if(inheritCulture)
		{ thread.CurrentCulture = Thread.CurrentThread.CurrentCulture; }

		if(inheritUICulture)
		{ thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture; }

		return thread;
	}

	//********************************************************************
	public static Thread Create(ParameterizedThreadStart start)
	{ return new Thread(start); }

	//********************************************************************
	public static Thread Create(ParameterizedThreadStart start,
		ThreadPriority? priority)
	{
		// Same as the ThreadStart overloads; the start delegate then receives the object passed to
		// Start(thread, parameter).
		var thread = new Thread(start);

		if(priority != null)
		{ thread.Priority = priority.Value; }

		return thread;
	}

	//********************************************************************
	public static Thread Create(ParameterizedThreadStart start,
		bool inheritCultures)
	{
		var thread = new Thread(start);

		if(inheritCultures)
		{
			thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
		}

		return thread;
	}

	//********************************************************************
	public static Thread Create(ParameterizedThreadStart start,
		[def_true] bool inheritCulture,
		[def_true] bool inheritUICulture)
	{
		var thread = new Thread(start);

		if(inheritCulture)
		{ thread.CurrentCulture = Thread.CurrentThread.CurrentCulture; }

		if(inheritUICulture)
		{ thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture; }

		return thread;
	}

	//********************************************************************
	public static Thread Create(ParameterizedThreadStart start,
		ThreadPriority? priority,
		[def_true] bool inheritCultures)
	{
		var thread = new Thread(start);

		if(priority != null)
		{ thread.Priority = priority.Value; }

		if(inheritCultures)
		{
			thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
		}

		return thread;
	}

	//********************************************************************
	public static Thread Create(ParameterizedThreadStart start,
		ThreadPriority? priority,
		[def_true] bool inheritCulture,
		[def_true] bool inheritUICulture)
	{
		var thread = new Thread(start);

		if(priority != null)
		{ thread.Priority = priority.Value; }

		if(inheritCulture)
		{ thread.CurrentCulture = Thread.CurrentThread.CurrentCulture; }

		if(inheritUICulture)
		{ thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture; }

		return thread;
	}
	#endregion

	//********************************************************************
	#region PublicProperties

	//********************************************************************
	/// <summary>
	/// Shortcut for <c>Thread.CurrentThread</c>
	/// </summary>
	public static Thread CurrentThread
	{ [return_source] get => Thread.CurrentThread; }

	#endregion
	#region PublicMethods

	//********************************************************************
	/// <summary>
	/// Shortcut for <c>Thread.Sleep</c>
	/// </summary>
	public static void Sleep(int milliseconds)
	{ Thread.Sleep(milliseconds); }

	//********************************************************************
	/// <summary>
	/// Shortcut for <c>Thread.Sleep</c>
	/// </summary>
	public static void Sleep(TimeSpan timeSpan)
	{ Thread.Sleep(timeSpan); }

	//********************************************************************
	public static void PollDelay()
	{ Sleep(PollInterval); }

	//********************************************************************
	/// <summary>
	/// This method not returns, because
	/// current thread aborts itself.
	/// </summary>
	/// <returns>Exception-typed return type.</returns>
	public static EFake Hang()
	{
		CurrentThread.Abort();
		Hang();

		// A non-void method must end every path in a return or a throw, so this throw closes the
		// method after the calls above.
		throw EFake.New();
	}

	//********************************************************************
	[memory_barrier]
	public static void Join(Thread thread)
	{ thread.Join(); }

	//********************************************************************
	[memory_barrier]
	public static bool Join(Thread thread, int millisecondTimeout)
	{ return thread.Join(millisecondTimeout); }

	//********************************************************************
	[memory_barrier]
	public static bool Join(Thread thread, TimeSpan timeout)
	{ return thread.Join(timeout); }

	//********************************************************************
	[memory_barrier]
	public static void SetNullAndJoin([interlocked_access] ref Thread thread)
	{
		// Blocks until the thread ends, with no timeout, and only then clears the shared variable;
		// a variable that is already null fails at the Join call.
		Volatile
			.Read(ref thread)
				.Join();

		Volatile
			.Write(ref thread, null);
	}

	//********************************************************************
	[memory_barrier]
	public static bool SetNullAndJoin([interlocked_access] ref Thread thread,
		[not_negative] int millisecondTimeout)
	{
		// On timeout the variable keeps the thread so a later call can wait again; e.g. a 500 ms
		// wait on a thread still running returns false and leaves the variable set.
		if(Volatile.Read(ref thread).Join(millisecondTimeout) == true)
		{
			Volatile.Write(ref thread, null);
			return true;
		}

		return false;
	}

	//********************************************************************
	[memory_barrier]
	public static bool SetNullAndJoin([interlocked_access] ref Thread thread,
		[not_negative] TimeSpan timeout)
	{
		// Same as the millisecond overload, with the TimeSpan passed to Join as given.
		if(Volatile.Read(ref thread).Join(timeout) == true)
		{
			Volatile.Write(ref thread, null);
			return true;
		}

		return false;
	}

	//********************************************************************
	[memory_barrier]
	public static void Start(Thread thread)
	{ thread.Start(); }

	//********************************************************************
	[memory_barrier]
	public static void Start(Thread thread,
		object parameter)
	{ thread.Start(parameter); }

	#endregion
	//********************************************************************
	}

	//*********************************************************************************************************
	//*********************************************************************************************************
}
