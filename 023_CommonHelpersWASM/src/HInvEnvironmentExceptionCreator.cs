/*
 * Creates HInvalidEnvironmentException instances, either from a format string with arguments or
 * from another exception whose message is carried over.
 */
using System;


namespace CommonHelpers.WASM {
    public static class HInvEnvironmentExceptionCreator {
        public static HInvalidEnvironmentException Create(string messageFmt, params object[] parameters) {
            // A blank format skips String.Format and ignores the arguments; a whitespace-only
            // result also turns into an empty message.
            var str = HString.IsBlank(messageFmt) ? null : String.Format(null, messageFmt, parameters);
            str = HString.NullOrBlankAsEmpty(str);
            return new HInvalidEnvironmentException(str);
        }


        public static HInvalidEnvironmentException Create(Exception error) {
            var exception = new HInvalidEnvironmentException();
            if (error != null) {
                exception.DecoratedMessage = error.Message;
            }
            return exception;
        }
    }
}
