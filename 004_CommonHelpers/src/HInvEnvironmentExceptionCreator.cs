/*
 * Builds HInvalidEnvironmentException objects, either from a format string with arguments or from
 * another exception's message. Both paths check their arguments for null first.
 */
using System;

namespace CommonHelpers
{
	public static class HInvEnvironmentExceptionCreator
	{
		public static HInvalidEnvironmentException Create(string messageFmt, params object[] parameters)
		{
			HArgChecking.VerifyNotNulls(messageFmt, parameters);
			// string.Format throws FormatException if the format refers to more arguments than
			// were given.
			return new HInvalidEnvironmentException(string.Format(messageFmt, parameters));
		}

		public static HInvalidEnvironmentException Create(Exception error)
		{
			HArgChecking.VerifyNotNulls(error);
			return new HInvalidEnvironmentException(HException.GetErrorMessage(error));
		}

		// +

		static HInvEnvironmentExceptionCreator()
		{
			CommonHelpers_Core.Access();
		}
	}
}
