/*
 * Defines an application-level exception type that adds no state or behavior of its own: every
 * constructor passes its arguments unchanged to the matching constructor of HAppFailureException.
 * Callers choose an overload by which of message, inner exception, exit code and associated data
 * they have, and the base class decides how those values are stored and used.
 */
using System;
using CommonHelpers;
using CommonHelpers.Sys;

namespace CommonHelpers
{
    /// <summary>
    /// Code can throw or catch this name while all handling stays in HAppFailureException.
    /// </summary>
    public class AppFailureException : HAppFailureException
    {
        /// <summary>
        /// Forwards no arguments, so the base parameterless constructor supplies every value.
        /// </summary>
        public AppFailureException()
        {
        }

        public AppFailureException(string message)
            : base(message)
        {
        }

        public AppFailureException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Takes the exit code as a plain int, so a value is always supplied.
        /// </summary>
        public AppFailureException(string message, int exitCode)
            : base(message, exitCode)
        {
        }

        public AppFailureException(string message, Exception innerException, int exitCode)
            : base(message, innerException, exitCode)
        {
        }

        public AppFailureException(int exitCode)
            : base(exitCode)
        {
        }

        public AppFailureException(Exception innerException)
            : base(innerException)
        {
        }

        public AppFailureException(Exception innerException, int exitCode)
            : base(innerException, exitCode)
        {
        }

        /// <summary>
        /// Associated data is typed object, so this constructor accepts any value, including null,
        /// and passes it on as is.
        /// </summary>
        public AppFailureException(object associatedData)
            : base(associatedData)
        {
        }

        public AppFailureException(string message, object associatedData)
            : base(message, associatedData)
        {
        }

        public AppFailureException(string message, Exception innerException, object associatedData)
            : base(message, innerException, associatedData)
        {
        }

        public AppFailureException(string message, int exitCode, object associatedData)
            : base(message, exitCode, associatedData)
        {
        }

        /// <summary>
        /// This is the only overload with a nullable exit code, so a caller can pass null straight
        /// through to the base.
        /// </summary>
        public AppFailureException(string message, Exception innerException, int? exitCode, object associatedData)
            : base(message, innerException, exitCode, associatedData)
        {
        }

        public AppFailureException(int exitCode, object associatedData)
            : base(exitCode, associatedData)
        {
        }

        public AppFailureException(Exception innerException, object associatedData)
            : base(innerException, associatedData)
        {
        }

        public AppFailureException(Exception innerException, int exitCode, object associatedData)
            : base(innerException, exitCode, associatedData)
        {
        }
    }
}
