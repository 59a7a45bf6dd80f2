/*
 * Builds HParseValueException instances either from a composite format string with its arguments
 * or from another exception's message.
 */
using System;

namespace CommonHelpers
{
    #region Class HParseValueExceptionCreator

    public static class HParseValueExceptionCreator
    {
        static HParseValueExceptionCreator()
        {
            CommonHelpers_Core.Access();
        }

        public static HParseValueException Create(String messageFmt
            , params Object[] parameters)
        {
            HArgChecking.VerifyNotNulls(messageFmt, parameters); // Не проверяем остальные параметры, т.к. передача
                                                                      // их в String.Format может привести к неверному
                                                                      // сообщению.
            return new HParseValueException(String.Format(messageFmt, parameters));
        }

        public static HParseValueException Create(Exception error)
        {
            HArgChecking.VerifyNotNulls(error);
            // The new exception takes only the message text from error, obtained through
            // HException.GetErrorMessage; error is not attached as its inner exception.
            return new HParseValueException(HException.GetErrorMessage(error));
        }
    }

    #endregion
}
