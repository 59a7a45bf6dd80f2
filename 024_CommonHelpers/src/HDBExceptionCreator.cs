/*
 * Wraps text into an HDatabaseException. One overload fills a composite format string with its
 * arguments; the other copies only the message of another exception.
 */
using System;

namespace CommonHelpers
{
    public static class HDBExceptionCreator
    {
        public static HDatabaseException Create(string messageFmt, params Object[] parameters)
        {
            return new HDatabaseException(string.Format(messageFmt, parameters));
        }

        public static HDatabaseException Create(Exception error)
        {
            return new HDatabaseException(error.Message);
        }
    }
}
