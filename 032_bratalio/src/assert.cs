/*
 * Assertion helpers that fail by throwing an assertion-failed exception, after first handing off
 * to fatal.RaiseError when UseFatalError is set. The public entry points are NoInlining and
 * capture Assembly.GetCallingAssembly themselves, so the assembly passed on is the caller's. They
 * then route through Raise overloads that count the stack frames to skip. assertion_fail exposes
 * the same path for use inside the library and for dead-branch markers.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

namespace bratalio
{
public static class assertion
{
	#region Constants

	public static string FailureCategoryName => "Source code assertion has failed.";

	#endregion

	#region Low level implementation

	[MethodImpl(MethodImplOptions.NoInlining)]
	[doesnt_return]
	[calling_assembly]
	public static EFake FAIL(string message)
	{
		 return Raise(Assembly.GetCallingAssembly(), message);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[doesnt_return]
	[calling_assembly]
	public static EFake FAIL(string messageFmt, params object[] args)
	{
		 return Raise(Assembly.GetCallingAssembly(), messageFmt, args);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[returns_source]
	[calling_assembly]
	public static bool Verify(bool condition)
	{
		// Only ever returns true, because a false condition raises before the return, so the call
		// can wrap an expression that must hold.
		if(!condition)
			assertion_fail.Raise(Assembly.GetCallingAssembly(), "Condition verification has failed.");

		return condition;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[calling_assembly]
	public static void Deny(bool unacceptableCondition)
	{
		if(unacceptableCondition)
			assertion_fail.Raise(Assembly.GetCallingAssembly(), "Unacceptable condition has been denied.");
	}

	#endregion

	#region Private

	/// <summary>
	/// Process-wide switch read on every failure. It is volatile so that a change made on one
	/// thread is seen by others without locking.
	/// </summary>
	private static volatile bool _useFatalError;

	[volatile_access]
	public static bool UseFatalError
	{
		get => _useFatalError;
		set => _useFatalError = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[doesnt_return]
	private static EFake Raise(Assembly sourceAssembly, string message) => Raise(sourceAssembly, 1, message);

	[MethodImpl(MethodImplOptions.NoInlining)]
	[doesnt_return]
	private static EFake Raise(Assembly sourceAssembly, string messageFmt, params object[] args) => Raise(sourceAssembly, 1, messageFmt, args);

	[MethodImpl(MethodImplOptions.NoInlining)]
	[doesnt_return]
	internal static EFake Raise(Assembly sourceAssembly, [not_negative] int skipFrames, string message)
	{
		if(UseFatalError)
			fatal.RaiseError(sourceAssembly, checked(fatal.VerifyStackFrames(skipFrames) + 1), FailureCategoryName, message);

		throw e_assertion_failed.New(message);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[doesnt_return]
	internal static EFake Raise(Assembly sourceAssembly, [not_negative] int skipFrames, string messageFmt, params object[] args)
	{
		if(UseFatalError)
			fatal.RaiseError(sourceAssembly, checked(fatal.VerifyStackFrames(skipFrames) + 1), FailureCategoryName, messageFmt, args);

		throw e_assertion_failed.New(messageFmt, args);
	}

	#endregion
}

public static class assertion_fail
{
	#region Low level implementation

	[calling_assembly]
	public static EFake DEAD_BRANCH()
	{
		// Marks code that must not be reached and raises through the same internal path as the
		// other assertion failures.
		return Raise(Assembly.GetCallingAssembly(), "Codeflow entered in a some dead branch.");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[doesnt_return]
	internal static EFake Raise(Assembly sourceAssembly, string message)
	{
		// Passes 1 so this wrapper's frame is skipped, matching the private forwarding overloads
		// in assertion.
		return assertion.Raise(sourceAssembly, 1, message);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[doesnt_return]
	internal static EFake Raise(Assembly sourceAssembly, string messageFmt, params object[] args)
	{
		return assertion.Raise(sourceAssembly, 1, messageFmt, args);
	}

	#endregion
}

}
