namespace CommonHelpers
{
    /// <summary>
    /// A database error: the error that HDB, HSP, HDbQuery, HDBExceptions and HDBExceptionCreator
    /// build and throw, and the base of HDatabaseException&lt;T&gt;. Shaped like the other exceptions of
    /// the library (HUnsuccessException and the rest): message, inner exception and associated data.
    /// </summary>
    [System.Serializable]
    public class HDatabaseException : HException
    {
        public HDatabaseException() : base() { }
        public HDatabaseException(string message) : base(message) { }
        public HDatabaseException(string message, System.Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// HDatabaseException&lt;T&gt; passes its inner exception alone; it is kept as the inner exception.
        /// </summary>
        public HDatabaseException(System.Exception innerException) : base(innerException, null) { }
        public HDatabaseException(object associatedData) : base(associatedData) { }
        public HDatabaseException(string message, object associatedData) : base(message, associatedData) { }
        public HDatabaseException(System.Exception innerException, object associatedData) : base(innerException, associatedData) { }
        public HDatabaseException(string message, System.Exception innerException, object associatedData) : base(message, innerException, associatedData) { }

        protected HDatabaseException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
