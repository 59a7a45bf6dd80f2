/*
 * Follows e_argument_null's New/NewWith/NewX layout but produces ArgumentOutOfRangeException. The
 * New overloads leave ParamName null and NewWith fills it in.
 */
#pragma warning disable

namespace bratalio;
using System;


public static class e_argument_outofrange {
	public static ArgumentOutOfRangeException New(string message)
		=> NewX(null, message);

	public static ArgumentOutOfRangeException New(string messageFmt, params object[] args)
		=> NewX(null, messageFmt, args);

	public static ArgumentOutOfRangeException New(Exception error)
		=> NewX(null, error);

	public static ArgumentOutOfRangeException NewWith(string paramName, string message)
		=> NewX(paramName, message);

	public static ArgumentOutOfRangeException NewWith(string paramName, string messageFmt, params object[] args)
		=> NewX(paramName, messageFmt, args);

	public static ArgumentOutOfRangeException NewWith(string paramName, Exception error)
		=> NewX(paramName, error);

	/// <summary>
	/// The parameter name comes first here, as with ArgumentNullException. This two-string
	/// constructor leaves ActualValue unset.
	/// </summary>
	public static ArgumentOutOfRangeException NewX(string paramName, string message)
		=> new(paramName, message.TXT());

	/// <summary>
	/// FMT combines messageFmt with args before the exception is built.
	/// </summary>
	public static ArgumentOutOfRangeException NewX(string paramName, string messageFmt, params object[] args)
		=> new(paramName, messageFmt.FMT(args));

	/// <summary>
	/// Takes only error.Message, and the original exception is not kept as InnerException.
	/// </summary>
	public static ArgumentOutOfRangeException NewX(string paramName, Exception error)
		=> new(paramName, error.Message);
}
