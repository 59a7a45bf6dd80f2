/*
 * Builds HGenericTypeException instances either from a composite format string and its arguments
 * or from another exception's message obtained through HException.GetErrorMessage. The source
 * exception is not kept as the inner exception.
 */
using System;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	public static class HGenericTypeExceptionCreator
	{
		static HGenericTypeExceptionCreator()
		{
			CommonHelpers_Core.Access();
		}

		public static HGenericTypeException Create(String messageFmt, params Object[] parameters)
		{
			HArgChecking.VerifyNotNulls(messageFmt, parameters);

			return new HGenericTypeException(String.Format(messageFmt, parameters));
		}

		public static HGenericTypeException Create(Exception error)
		{
			HArgChecking.VerifyNotNulls(error);

			return new HGenericTypeException(HException.GetErrorMessage(error));
		}
	}
}
