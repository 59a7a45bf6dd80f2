/*
 * Creates InvalidOperationException through e_impl, and passes delegates to e_impl's Do and Do_A
 * with the same exception type.
 */
#pragma warning disable

namespace bratalio;
using System;
using System.Threading.Tasks;

public static class e_invalid_operation {
	public static InvalidOperationException New(string messageFmt, params object[] args)
		=> e_impl<InvalidOperationException>.New(messageFmt, args);

	public static InvalidOperationException New(Exception error)
		=> e_impl<InvalidOperationException>.New(error);

	/// <summary>
	/// Do takes synchronous delegates, and its generic form returns the function's result.
	/// </summary>
	public static void Do(Action action) => e_impl<InvalidOperationException>.Do(action);
	public static R Do<R>(Func<R> function) => e_impl<InvalidOperationException>.Do<R>(function);

	/// <summary>
	/// Do_A forwards Task-returning delegates and hands back e_impl's Task without awaiting it
	/// here.
	/// </summary>
	public static Task Do_A(Func<Task> actionA) => e_impl<InvalidOperationException>.Do_A(actionA);
	public static Task<R> Do_A<R>(Func<Task<R>> functionA) => e_impl<InvalidOperationException>.Do_A<R>(functionA);
}
