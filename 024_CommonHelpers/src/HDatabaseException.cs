/*
 * Extends HDatabaseException with a strongly typed AssociatedData payload of type T. The
 * constructors that take data set it; the others leave it at default(T).
 */
using System;
using System.Runtime.Serialization;

namespace CommonHelpers
{
    public class HDatabaseException<T> : HDatabaseException
    {
        public HDatabaseException
        (
        )
        : base ()
        {
           return;
        }
        public HDatabaseException
        (
            string message
        )
        : base (message)
        {
            return;
        }
        public HDatabaseException
        (
            string  message,
            Exception   innerException
        )
        : base (message, innerException)
        {
            return;
        }
        public HDatabaseException
        (
            object  associatedData
        )
        : base ()
        {
            // The cast from object throws InvalidCastException for a value of another type, and
            // throws NullReferenceException for null when T is a value type.
            AssociatedData = (T) associatedData;

            return;
        }
        public HDatabaseException
        (
            string  message,
            T      associatedData
        )
        : base (message)
        {
            AssociatedData   = associatedData;
            return;
        }

        public HDatabaseException
        (
            Exception   innerException,
            T associatedData
        )
        : base (innerException)
        {
            AssociatedData = associatedData;
            return;
        }

        public HDatabaseException
        (
            string  message,
            Exception   innerException,
            T associatedData
        )
            : base (message, innerException)
        {
            AssociatedData = associatedData;
            return;
        }

        /// <summary>
        /// This constructor does not set AssociatedData.
        /// </summary>
        protected HDatabaseException
        (
            System.Runtime.Serialization.SerializationInfo info,
            StreamingContext context
        )
        : base (info, context)
        { return; }

        /// <summary>
        /// Declared with new, so code that holds the object through a base-typed reference sees the
        /// base type's member, not this typed one.
        /// </summary>
        public new T AssociatedData
        {
            get ;
            set ;
        }
    }
}
