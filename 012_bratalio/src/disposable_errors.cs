/*
 * Factory methods build the exceptions used by the disposal helpers, each naming the object by its
 * full type name. The synchronous-disposal error also embeds the formatted creation stack trace.
 */
using System;
using System.Diagnostics;

namespace bratalio
{
	#region disposable_errors
	public static class disposable_errors
	{
		public static ObjectDisposedException OBJECT_DISPOSED(Type objectType)
		{
			// The message is only the type's full name, and a null objectType throws
			// NullReferenceException here.
			return new ObjectDisposedException($"{objectType.FullName}");
		}

		public static InvalidOperationException NOT_DISPOSED_SYNCHRONOUSLY(Type objectType, StackTrace creationStack)
		{
			return new InvalidOperationException($"A '{objectType.FullName}' instance must be disposed synchronously.\r\nCreation stack trace:\r\n{creationStack.format()}");
		}

		public static NotSupportedException MUST_DISPOSE_SYNCHRONOUSLY_IN_ASYNC_MODE(Type objectType)
		{
			return new NotSupportedException($"A '{objectType.FullName}' instance must be disposed synchronously when an asynchronous compatibility mode is active.");
		}
	}
	#endregion
}
