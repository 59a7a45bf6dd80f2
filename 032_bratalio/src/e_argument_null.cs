/*
 * Follows e_argument's New/NewWith/NewX layout but produces ArgumentNullException. New passes a
 * null parameter name, NewWith passes the caller's, and NewX constructs the exception.
 */
#pragma warning disable

namespace bratalio;
using System;

public static class e_argument_null {
	public static ArgumentNullException New(string message)
		=> NewX(null, message);

	public static ArgumentNullException New(string messageFmt, params object[] args)
		=> NewX(null, messageFmt, args);

	public static ArgumentNullException New(Exception error)
		=> NewX(null, error);

	public static ArgumentNullException NewWith(string paramName, string message)
		=> NewX(paramName, message);

	public static ArgumentNullException NewWith(string paramName, string messageFmt, params object[] args)
		=> NewX(paramName, messageFmt, args);

	public static ArgumentNullException NewWith(string paramName, Exception error)
		=> NewX(paramName, error);

	/// <summary>
	/// ArgumentNullException takes the parameter name first and the message second, the reverse of
	/// ArgumentException. Code copied between these factories must swap the argument order.
	/// </summary>
	public static ArgumentNullException NewX(string paramName, string message)
		=> new(paramName, message.TXT());

	public static ArgumentNullException NewX(string paramName, string messageFmt, params object[] args)
		=> new(paramName, messageFmt.FMT(args));

	/// <summary>
	/// Only the error's Message is carried over, and no inner exception is set.
	/// </summary>
	public static ArgumentNullException NewX(string paramName, Exception error)
		=> new(paramName, error.Message);
}
