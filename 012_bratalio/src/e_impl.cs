using System;
using System.Threading.Tasks;

using __ = System.Action;

namespace bratalio
{
	#region e_impl<E>
	/// <summary>
	/// E needs a public constructor taking a string and one taking a string and an inner
	/// Exception. Otherwise Activator.CreateInstance throws.
	/// </summary>
	public static class e_impl<E>
		where E: Exception
	{
		public static E New(string messageFmt, params object[] args)
		{
			return (E)Activator.CreateInstance(typeof(E), messageFmt.formatx(args));
		}

		public static E New(Exception error)
		{
			return (E)Activator.CreateInstance(typeof(E), error.Message, error);
		}

		public static void Do(Action action)
		{
			try {
				action();
			} catch( Exception e ) {
				// The caught exception is passed to E's constructor. Nothing is rethrown as it
				// was.
				throw New(e);
			}
		}

		public static R Do<R>(Func<R> function)
		{
			try {
				return function();
			} catch( Exception e ) {
				throw New(e);
			}
		}

		public static async Task Do_A(Func<Task> actionA)
		{
			try {
				await actionA();
			} catch( Exception e ) {
				throw New(e);
			}
		}

		public static async Task<R> Do_A<R>(Func<Task<R>> functionA)
		{
			try {
				return await functionA();
			} catch( Exception e ) {
				throw New(e);
			}
		}
	}
	#endregion
}
