/*
 * Builds the ArgumentException instances thrown by array_argcheck, each carrying a fixed message
 * and the offending parameter name.
 */
using System;
using System.Runtime.CompilerServices;

namespace bratalio
{
public static class array_argcheck_errors
{
	/// <summary>
	/// A null parameter name falls back to "value", the same name the _PV checks pass.
	/// </summary>
	public static string PN(string paramName) => paramName ?? "value";

	public static ArgumentException ZERO_BASED_ARRAY_WAS_EXPECTED(string paramName) => new ArgumentException("Zero based array was expected.", PN(paramName));

	public static ArgumentException SINGLE_DIMENSION_ARRAY_WAS_EXPECTED(string paramName) => new ArgumentException("Single dimension array was expected.", PN(paramName));

	public static ArgumentException NONEMPTY_ARRAY_WAS_EXPECTED(string paramName) => new ArgumentException("Non-empty array was expected.", PN(paramName));
}

}
