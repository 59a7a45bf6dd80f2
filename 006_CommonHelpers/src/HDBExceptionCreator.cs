/*
 * Builds HDatabaseException instances from a format string or from another exception's message;
 * the static constructor first triggers CommonHelpers_Data's initialization.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

using CommonHelpers;

namespace CommonHelpers
{
    public static class HDBExceptionCreator
    {
        /// <summary>
        /// Calls string.Format directly, so braces in messageFmt must form valid placeholders.
        /// </summary>
        public static HDatabaseException Create(string messageFmt, params object[] parameters)
        {
            HArgChecking.VerifyNotNulls(messageFmt, parameters);

            return new HDatabaseException(
                string.Format(messageFmt, parameters));
        }

        public static HDatabaseException Create(Exception error)
        {
            HArgChecking.VerifyNotNulls(error);

            return new HDatabaseException(HException.GetErrorMessage(error));
        }

        static HDBExceptionCreator()
        {
            CommonHelpers_Data.Access();
        }
    }
}
