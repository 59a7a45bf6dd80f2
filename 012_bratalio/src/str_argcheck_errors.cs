/*
 * Factories for the ArgumentExceptions used by str_argcheck. They return the exception rather than
 * throw it, so the stack trace starts at the failing check.
 */
using System;
using ArgC=System.ArgumentException;

namespace bratalio {
	public static class str_argcheck_errors {

	/// <summary>
	/// Wraps the name in guillemets: "count" becomes «count», and the message adds quotes around
	/// that, giving Parameter '«count»'.
	/// </summary>
	public static string PN(string paramName) {
		return '«'+paramName+'»';
	}

	public static ArgC NONEMPTY_STRING_WAS_EXPECTED(string paramName) {
		return new ArgC("Non-empty string was expected. (Parameter '"+PN(paramName)+"'.)",paramName);
	}
	public static ArgC NONWS_STRING_WAS_EXPECTED(string paramName) {
		return new ArgC("Non-whitespace string was expected. (Parameter '"+PN(paramName)+"'.)",paramName);
	}
	public static ArgC LIST_OF_NONEMPTY_STRINGS_WAS_EXPECTED(string paramName) {
		return new ArgC("Non-empty strings were expected. (Parameter '"+PN(paramName)+"'.)",paramName);
	}
	public static ArgC LIST_OF_NONWS_STRINGS_WAS_EXPECTED(string paramName) {
		return new ArgC("Non-whitespace strings were expected. (Parameter '"+PN(paramName)+"'.)",paramName);
	}

	}
}
