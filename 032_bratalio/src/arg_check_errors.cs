/*
 * Builds the exceptions that arg_check's validators throw, one factory per broken rule. Each
 * factory names the offending parameter through PN, and the bound checks format their limit into
 * the message. All of them return ArgumentOutOfRangeException except the array check, which
 * returns ArgumentException.
 */
namespace bratalio;
using System;

public static class arg_check_errors {
	/// <summary>
	/// A null name falls back to "value", so every exception built here has a non-null ParamName,
	/// even when a caller passed null.
	/// </summary>
	public static string PN(string paramName) => paramName ?? "value";

	public static ArgumentException ARRAY_OF_NOT_NULL_VALUES_WAS_EXPECTED(string paramName)
		=> new ArgumentException("Array of not null values was expected.", PN(paramName));

	public static ArgumentOutOfRangeException NONZERO_VALUE_WAS_EXPECTED(string paramName)
		=> new(PN(paramName), "Non-zero value was expected.");

	public static ArgumentOutOfRangeException NONNEGATIVE_NUMBER_WAS_EXPECTED(string paramName)
		=> new(PN(paramName), "Not negative number was expected.");

	public static ArgumentOutOfRangeException POSITIVE_NUMBER_WAS_EXPECTED(string paramName) 
		=> new(PN(paramName), "Positive number was expected.");

	/// <summary>
	/// The bounds are boxed and rendered with their own ToString, so from 0 and to 31 give
	/// "[0..31]".
	/// </summary>
	public static ArgumentOutOfRangeException NOT_IN_RANGE(string paramName, object from, object to) 
		=> new(PN(paramName), $"Value is not in restricting range: [{from}..{to}].");

	public static ArgumentOutOfRangeException NOT_GREATER_THAN_OR_EQUAL_TO(string paramName, object lower) 
		=> new(PN(paramName), $"Value must be greater than or equal to: {lower}.");
	public static ArgumentOutOfRangeException NOT_GREATER_THAN(string paramName, object xLower) 
		=> new(PN(paramName), $"Value must be greater than: {xLower}.");
	public static ArgumentOutOfRangeException NOT_LESS_THAN_OR_EQUAL_TO(string paramName, object lower) 
		=> new(PN(paramName), $"Value must be less than or equal to: {lower}.");
	public static ArgumentOutOfRangeException NOT_LESS_THAN(string paramName, object xUpper) 
		=> new(PN(paramName), $"Value must be less than: {xUpper}.");
}
