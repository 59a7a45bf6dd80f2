/*
 * Creates ArgumentException instances. New leaves ParamName null, NewWith sets it, and both
 * forward to NewX, which builds the exception.
 */
#pragma warning disable

namespace bratalio;
using System;

public static class e_argument {
	public static ArgumentException New(string message)
		=> NewX(null, message);

	public static ArgumentException New(string messageFmt, params object[] args)
		=> NewX(null, messageFmt, args);

	public static ArgumentException New(Exception error)
		=> NewX(null, error);

	public static ArgumentException NewWith(string paramName, string message)
		=> NewX(paramName, message);

	public static ArgumentException NewWith(string paramName, string messageFmt, params object[] args)
		=> NewX(paramName, messageFmt, args);

	public static ArgumentException NewWith(string paramName, Exception error)
		=> NewX(paramName, error);

	/// <summary>
	/// ArgumentException's constructor takes the message before the parameter name.
	/// </summary>
	public static ArgumentException NewX(string paramName, string message)
		=> new(message.TXT(), paramName);

	/// <summary>
	/// FMT combines the format string with args before construction.
	/// </summary>
	public static ArgumentException NewX(string paramName, string messageFmt, params object[] args)
		=> new(messageFmt.FMT(args), paramName);

	/// <summary>
	/// Only error.Message is copied. The error is not attached as InnerException, so its type and
	/// stack trace are lost.
	/// </summary>
	public static ArgumentException NewX(string paramName, Exception error)
		=> new(error.Message, paramName);
}
