/*
 * Factory for HResultNullException from a composite format string with arguments, or from another
 * exception's message via HException.GetErrorMessage. The format and the argument array must not
 * be null.
 */
using System;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	public static class HResultNullExceptionCreator
	{
		static HResultNullExceptionCreator()
		{
			CommonHelpers_Core.Access();
		}

		public static HResultNullException Create(String messageFmt, params Object[] parameters)
		{
			HArgChecking.VerifyNotNulls(messageFmt, parameters);

			return new HResultNullException(String.Format(messageFmt, parameters));
		}

		public static HResultNullException Create(Exception error)
		{
			HArgChecking.VerifyNotNulls(error);

			return new HResultNullException(HException.GetErrorMessage(error));
		}
	}
}
