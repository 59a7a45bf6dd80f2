/*
 * Defines a family of exception types that carry an optional associated-data object, and static
 * helpers that turn an exception and its InnerException chain into readable text. HException is
 * the hub. Its constructors pass messages through HString.ConvertAsText, its static methods walk
 * InnerException links, and it keeps a lock-guarded registry of "packing" wrapper types such as
 * TargetInvocationException. GetErrorMessage and BypassPackingExceptions skip those wrappers so
 * the meaningful error shows. Most concrete exceptions have a generic twin whose AssociatedData is
 * typed, plus a static Creator class that builds one from a format string or from another
 * exception's chain text.
 */
using System.Collections.Generic;
using System.Reflection;

namespace CommonHelpers
{
    /// <summary>
    /// Generic twin of HEscapeException: each constructor forwards to the matching base
    /// constructor, and the T overloads let callers hand over typed data.
    /// </summary>
    public abstract class HEscapeException<T> : HEscapeException
    {
        public HEscapeException() : base() { }
        public HEscapeException(string message) : base(message) { }
        public HEscapeException(System.Exception innerException) : base(innerException) { }
        public HEscapeException(string message, System.Exception innerException) : base(message, innerException) { }
        public HEscapeException(T associatedData) : base(associatedData) { }
        public HEscapeException(string message, T associatedData) : base(message, associatedData) { }
        public HEscapeException(System.Exception innerException, T associatedData) : base(innerException, associatedData) { }
        public HEscapeException(string message, System.Exception innerException, T associatedData) : base(message, innerException, associatedData) { }

        /// <summary>
        /// Hides the base property with a T-typed one; the getter casts whatever the base returns
        /// to T, and the setter hands the value straight to the base.
        /// </summary>
        public new T AssociatedData { get { return (T)base.AssociatedData; } set { base.AssociatedData = value; } }
    }

    /// <summary>
    /// Root of the library's exception types. Every constructor that takes a message sends it
    /// through NormalizeMessageText, and an optional associated-data object is kept beside the
    /// usual message and inner exception.
    /// </summary>
    [System.Serializable]
    public abstract class HException : System.Exception
    {
        public HException() : base() { }
        public HException(string message) : base(NormalizeMessageText(message)) { }
        public HException(string message, System.Exception innerException) : base(NormalizeMessageText(message), innerException) { }
        /// <summary>
        /// Only data is given, so System.Exception's parameterless constructor runs and Message is
        /// the runtime's default text for the exception type.
        /// </summary>
        public HException(object associatedData) { _AssociatedData_ = associatedData; }
        public HException(string message, object associatedData) : base(NormalizeMessageText(message)) { _AssociatedData_ = associatedData; }
        /// <summary>
        /// A null message makes System.Exception fall back to its default message text while still
        /// recording innerException.
        /// </summary>
        public HException(System.Exception innerException, object associatedData) : base(null, innerException) { _AssociatedData_ = associatedData; }
        public HException(string message, System.Exception innerException, object associatedData) : base(NormalizeMessageText(message), innerException) { _AssociatedData_ = associatedData; }

        /// <summary>
        /// The backing field is volatile, so a value written on one thread is seen by readers on
        /// other threads without a lock. The setter is protected; the generic subclasses in this
        /// file put a public typed setter over it.
        /// </summary>
        [HLockFree]
        public object AssociatedData { get { return _AssociatedData_; } protected set { _AssociatedData_ = value; } }
        private volatile object _AssociatedData_ = null;


        /// <summary>
        /// Called by the serialization infrastructure when an instance is deserialized.
        /// </summary>
        protected HException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        #region Helpers...

        #region Errors handling
        // http://www.codeproject.com/Articles/11506/Exception-Handling-Notes-for-NET-2-0-and-C

        public static string GetMessage(System.Exception e) { HArgChecking.VerifyNotNull(e); return !string.IsNullOrWhiteSpace(e.Message) ? e.Message : e.GetType().ToString(); }
        /// <summary>
        /// Skips leading layers whose types are registered as packing and returns the first other
        /// exception's message through GetMessage, so an empty message becomes the type's full
        /// name. Example: a TargetInvocationException wrapping ArgumentException("bad id") yields
        /// "bad id".
        /// </summary>
        public static string GetSignificantMessage(System.Exception e) { return GetMessage(BypassPackingExceptions(e)); }
        /// <summary>
        /// Same walk, but the caller supplies the wrapper types instead of the registry; each type
        /// is checked by VerifyExceptionArgTypes first.
        /// </summary>
        public static string GetSignificantMessage(System.Exception e, params System.Type[] packingExceptionTypes) { return GetMessage(BypassPackingExceptions(e, packingExceptionTypes)); }

        /// <summary>
        /// Passes a copy of the registered packing types taken at call time, so registrations made
        /// while the text is built do not affect this call.
        /// </summary>
        public static string GetErrorMessage(System.Exception e) { HArgChecking.VerifyNotNull(e); return GetErrorMessage(e, GetPackingExceptionTypes()); }
        /// <summary>
        /// Collects every exception in the chain that HType.IsValueOneOf does not match against the
        /// given wrapper types, outer to inner, and puts each message on its own line. Unlike
        /// BypassPackingExceptions it keeps all non-wrapper levels, not only the first. Example:
        /// TargetInvocationException, then InvalidOperationException("save failed"), then
        /// IOException("disk full") gives "• save failed" and "• disk full" on two lines.
        /// </summary>
        public static string GetErrorMessage(System.Exception e, params System.Type[] packingExceptionTypes)
        {
            HArgChecking.VerifyNotNull(e);
            VerifyExceptionArgTypes(packingExceptionTypes);

            var messageItems = new List<System.Exception>();
            for (var ex = e; ex != null; ex = ex.InnerException)
            {
                if (!HType.IsValueOneOf(ex, packingExceptionTypes)) { messageItems.Add(ex); }
            }
            // When every level is a wrapper, the outermost exception's own message is returned
            // rather than an empty string.
            if (messageItems.Count == 0) { return GetMessage(e); }

            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < messageItems.Count; i++)
            {
                // Line breaks go between items only, so the result has no trailing newline.
                if (i > 0) { sb.AppendLine(); }
                // The bullet appears only when there are two or more items; a single message comes
                // back bare, exactly as GetMessage gives it.
                if (messageItems.Count > 1) { sb.Append(string.Format("{0} ", '•')); }
                sb.Append(GetMessage(messageItems[i]));
            }
            return sb.ToString();
        }

        public static string ComposeMessage(System.Exception e)
        {
            return ComposeMessage(e, false);
        }

        /// <summary>
        /// Builds "FullTypeName: message", or just the type name when the message is null or
        /// whitespace. e must not be null, because it is dereferenced directly. With withStackTrace
        /// the stack trace follows on a new line. An exception that was never thrown has a null
        /// StackTrace, so it gets no trace line.
        /// </summary>
        public static string ComposeMessage(System.Exception e, bool withStackTrace)
        {
            var msg = !string.IsNullOrWhiteSpace(e.Message)
                ? string.Format("{0}: {1}", e.GetType(), e.Message)
                : string.Format("{0}", e.GetType());
            if ((!withStackTrace) || (e.StackTrace == null)) { return msg; }
            return msg + System.Environment.NewLine + e.StackTrace;
        }

        /// <summary>
        /// Chain text without stack traces and with single line breaks between items.
        /// </summary>
        public static string ComposeChainedMessage(System.Exception e)
        {
            return ComposeChainedMessage(e, false);
        }

        public static string ComposeChainedMessage(System.Exception e, bool withStackTrace)
        {
            return ComposeChainedMessage(e, withStackTrace, false);
        }

        /// <summary>
        /// Lists each level from e inward through ComposeMessage, so type names are always
        /// included, unlike GetErrorMessage, and packing wrappers are not skipped. A null e gives
        /// an empty string because the loop body never runs.
        /// </summary>
        public static string ComposeChainedMessage(System.Exception e, bool withStackTrace, bool separateItems)
        {
            var sb = new System.Text.StringBuilder();
            for (var ex = e; ex != null; ex = ex.InnerException)
            {
                // Separators go before every item but the first; separateItems turns the single
                // line break into a blank line between items.
                if (ex != e)
                {
                    sb.AppendLine();
                    if (separateItems) { sb.AppendLine(); }
                }
                // The test reads e, not ex. When e has an inner exception, every item gets a
                // bullet, the first included; a lone exception gets none.
                if (e.InnerException != null)
                {
                    sb.Append(string.Format("{0} ", '•'));
                }
                sb.Append(ComposeMessage(ex, withStackTrace));
            }
            return sb.ToString();
        }

        /// <summary>
        /// With flattenRecursiveChains the chains nested in an exception (the inner exceptions of an
        /// AggregateException, each with its own chain) are listed in one flat list, depth first, and
        /// an exception met again (a chain that leads back into itself) is not listed twice.
        /// </summary>
        public static string ComposeChainedMessage(System.Exception e, bool withStackTrace = false, bool separateItems = false, bool flattenRecursiveChains = false)
        {
            // A call such as ComposeChainedMessage(e, true) binds to the two-parameter overload
            // above, since C# prefers a candidate that needs no default values. This body runs
            // only for calls the shorter overloads cannot match, such as ones passing
            // flattenRecursiveChains. False sends it straight to the non-flattening version.
            if (!flattenRecursiveChains) { return ComposeChainedMessage(e, withStackTrace, separateItems); }
            // items keeps the output order and also serves as the visited set; pending is a stack,
            // which makes the walk depth first.
            var items = new System.Collections.Generic.List<System.Exception>();
            var pending = new System.Collections.Generic.Stack<System.Exception>();
            pending.Push(e);
            while (pending.Count != 0)
            {
                var ex = pending.Pop();
                // Nulls come from the end of a chain or a null entry inside an AggregateException.
                // Skipping an exception already listed stops a chain that leads back into itself.
                // Contains compares with Equals, which for exceptions that do not override it
                // means the same instance.
                if (ex == null || items.Contains(ex)) { continue; }
                items.Add(ex);
                // An AggregateException contributes all of its InnerExceptions; any other
                // exception contributes its single InnerException, which may be null.
                var inner = ex is System.AggregateException ae ? (System.Collections.Generic.IList<System.Exception>)ae.InnerExceptions : new[] { ex.InnerException };
                // Children are pushed last to first so the first child is popped next, keeping the
                // original order. Example: AggregateException A with inners B and C, where B wraps
                // D, is listed as A, B, D, C.
                for (var i = inner.Count - 1; i >= 0; i--) { pending.Push(inner[i]); }
            }
            var sb = new System.Text.StringBuilder();
            foreach (var ex in items)
            {
                if (ex != e)
                {
                    sb.AppendLine();
                    if (separateItems) { sb.AppendLine(); }
                }
                // Unlike the three-argument overload, the bullet depends on how many exceptions
                // were listed, so a lone exception gets none. A null e leaves the list empty and
                // returns an empty string.
                if (items.Count > 1) { sb.Append(string.Format("{0} ", '•')); }
                sb.Append(ComposeMessage(ex, withStackTrace));
            }
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// A null message passes through untouched so System.Exception can substitute its default
        /// text; any other message goes through HString.ConvertAsText.
        /// </summary>
        private static string NormalizeMessageText(string message)
        {
            return message != null ? HString.ConvertAsText(message) : message;
        }

        #region Packing exceptions...

        /// <summary>
        /// Looks up the exact runtime type in the registry, so a subclass of a registered wrapper
        /// does not count unless it is registered itself.
        /// </summary>
        public static bool IsPackingException(System.Exception e)
        {
            HArgChecking.VerifyNotNull(e);
            lock (_StaticSyncRoot_)
            {
                return _PackingRegistration_.ContainsKey(e.GetType());
            }
        }

        /// <summary>
        /// Returns the first exception in the chain whose type is not registered as packing, or e
        /// itself when every level is a wrapper. The lock is held for the whole walk so the
        /// registry cannot change between levels. IsPackingException takes the same monitor again,
        /// which the owning thread is allowed to do.
        /// </summary>
        public static System.Exception BypassPackingExceptions(System.Exception e)
        {
            HArgChecking.VerifyNotNull(e);
            lock (_StaticSyncRoot_)
            {
                for (var ex = e; ex != null; ex = ex.InnerException)
                {
                    if (!IsPackingException(ex)) { return ex; }
                }
            }
            return e;
        }

        /// <summary>
        /// Same walk, but tested with HType.IsValueOneOf against the caller's list instead of the
        /// registry, so no lock is taken. When every level matches, e itself is returned.
        /// </summary>
        public static System.Exception BypassPackingExceptions(System.Exception e, params System.Type[] packingExceptionTypes)
        {
            HArgChecking.VerifyNotNulls(e, packingExceptionTypes);
            VerifyExceptionArgTypes(packingExceptionTypes);

            for (var ex = e; ex != null; ex = ex.InnerException)
            {
                if (!HType.IsValueOneOf(ex, packingExceptionTypes)) { return ex; }
            }
            return e;
        }

        /// <summary>
        /// Copies the keys under the lock and returns the copy, so callers can keep and iterate it
        /// while other threads register or unregister types. The array follows the dictionary's
        /// enumeration order, which is not defined.
        /// </summary>
        public static System.Type[] GetPackingExceptionTypes()
        {
            lock (_StaticSyncRoot_)
            {
                var types = _PackingRegistration_.Keys;
                var result = new System.Type[types.Count];
                types.CopyTo(result, 0);
                return result;
            }
        }

        /// <summary>
        /// Writing through the indexer means registering a type twice just overwrites its entry
        /// instead of throwing as Add would.
        /// </summary>
        public static void RegisterPackingException(System.Type exceptionType)
        {
            VerifyExceptionArgType(exceptionType);

            lock (_StaticSyncRoot_)
            {
                _PackingRegistration_[exceptionType] = null; // Value is unused
            }
        }

        /// <summary>
        /// Removing a type that was never registered does nothing.
        /// </summary>
        public static void UnregisterPackingException(System.Type exceptionType)
        {
            VerifyExceptionArgType(exceptionType);

            lock (_StaticSyncRoot_)
            {
                _PackingRegistration_.Remove(exceptionType);
            }
        }

        /// <summary>
        /// All types are verified before the lock is taken, so a failing check happens before any
        /// type is registered. Holding the lock across the loop makes the whole batch appear at
        /// once to other code that reads the registry under the lock.
        /// </summary>
        public static void RegisterPackingExceptions(params System.Type[] exceptionTypes)
        {
            VerifyExceptionArgTypes(exceptionTypes);

            lock (_StaticSyncRoot_)
            {
                foreach (var exType in exceptionTypes) { RegisterPackingException(exType); }
            }
        }

        /// <summary>
        /// Same batching for removal; types not in the registry are ignored.
        /// </summary>
        public static void UnregisterPackingExceptions(params System.Type[] exceptionTypes)
        {
            VerifyExceptionArgTypes(exceptionTypes);

            lock (_StaticSyncRoot_)
            {
                foreach (var exType in exceptionTypes) { UnregisterPackingException(exType); }
            }
        }

        /// <summary>
        /// Rejects a null type, then has HArgChecking.VerifyTypeOf check the type against
        /// System.Exception.
        /// </summary>
        private static void VerifyExceptionArgType(System.Type exceptionType)
        {
            HArgChecking.VerifyNotNull(exceptionType);
            HArgChecking.VerifyTypeOf<System.Exception>(exceptionType);
        }

        /// <summary>
        /// Checks the array itself, then each element in turn.
        /// </summary>
        private static void VerifyExceptionArgTypes(System.Type[] exceptionTypes)
        {
            HArgChecking.VerifyNotNull(exceptionTypes);
            foreach (var exType in exceptionTypes) { VerifyExceptionArgType(exType); }
        }

        /// <summary>
        /// Runs once, before the first use of HException, so the three default wrapper types are in
        /// the registry before any static helper reads it. Static field initializers run before a
        /// static constructor's body, so the dictionary and lock object exist here although they
        /// are declared further down.
        /// </summary>
        static HException()
        {
            CommonHelpers_Core.Access();
            RegisterPackingExceptions
                (        
                    typeof(System.Reflection.TargetInvocationException),
                    typeof(System.TypeInitializationException),
                    typeof(System.AggregateException) // New in .NET 4
                );
        }

        /// <summary>
        /// Used as a set of exact exception types; only the keys matter. Every read and write in
        /// this class goes through _StaticSyncRoot_, since Dictionary does not synchronize itself.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<System.Type, object> _PackingRegistration_ =
                   new System.Collections.Generic.Dictionary<System.Type, object>();

        private static readonly object _StaticSyncRoot_ = new object();
        #endregion

        #region Text accessors
        /// <summary>
        /// Format text with one placeholder, {0}, for an exception type name. It first asks
        /// HCommonHlpResources for a string keyed by the current method, the property's getter, and
        /// only on null falls back to built-in English or Russian text chosen by the UI language.
        /// Any other language value throws the dead-branch assertion.
        /// </summary>
        public static string ThroughExceptionRethrownMessageFmt
        {
            get
            {
                var temp = HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod());
                if (temp != null) { return temp; }
                switch (HInCodeSupportedLanguageSelector.UILanguage)
                {
                    case HInCodeSupportedLanguage.English: return "Through exception of type \"{0}\" was rethrown after its interception.";
                    case HInCodeSupportedLanguage.Russian: return "Сквозное исключение типа \"{0}\" было повторно сгенерировано после его перехвата.";
                    default: throw HAssertionFailure.DEAD_BRANCH();
                }
            }
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Typed twin of HException: the same constructors, with T-typed associated data.
    /// </summary>
    [System.Serializable]
    public abstract class HException<T> : HException
    {
        public HException() : base() { }
        public HException(string message) : base(message) { }
        public HException(string message, System.Exception innerException) : base(message, innerException) { }
        public HException(T associatedData) : base(associatedData) { }
        public HException(string message, T associatedData) : base(message, associatedData) { }
        public HException(System.Exception innerException, T associatedData) : base(innerException, associatedData) { }
        public HException(string message, System.Exception innerException, T associatedData) : base(message, innerException, associatedData) { }

        /// <summary>
        /// Hides the object-typed property. The getter casts the stored object to T: a value of
        /// another type throws InvalidCastException, and a stored null read with a non-nullable
        /// value type T throws NullReferenceException. The public setter widens access to the
        /// base's protected one.
        /// </summary>
        public new T AssociatedData { get { return (T)base.AssociatedData; } set { base.AssociatedData = value; } }

        protected HException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Runs CommonHelpers_Core.Access() once for each closed generic type, before its first
        /// use.
        /// </summary>
        static HException() { CommonHelpers_Core.Access(); }
    }

    /// <summary>
    /// The only constructor is private, so other code can name this type but never create an
    /// instance of it.
    /// </summary>
    public sealed class HFakeException : System.Exception
    {
        private HFakeException() { new System.NotImplementedException(); }
    }

    /// <summary>
    /// A kind of HIncorrectValueException, so a handler for that type also catches this one.
    /// </summary>
    [System.Serializable]
    public class HEmptyValueException : HIncorrectValueException
    {
        public HEmptyValueException() : base() { }
        public HEmptyValueException(string message) : base(message) { }
        public HEmptyValueException(string message, System.Exception innerException) : base(message, innerException) { }
        public HEmptyValueException(object associatedData) : base(associatedData) { }
        public HEmptyValueException(string message, object associatedData) : base(message, associatedData) { }
        public HEmptyValueException(System.Exception innerException, object associatedData) : base(innerException, associatedData) { }
        public HEmptyValueException(string message, System.Exception innerException, object associatedData) : base(message, innerException, associatedData) { }

        protected HEmptyValueException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Derives from HIncorrectValueException directly, not from HEmptyValueException, so a catch
    /// for HEmptyValueException does not catch this typed form.
    /// </summary>
    public class HEmptyValueException<T> : HIncorrectValueException
    {
        public HEmptyValueException() : base() { }
        public HEmptyValueException(string message) : base(message) { }
        public HEmptyValueException(string message, System.Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Single-argument data is typed object, not T. With T = string, new
        /// HEmptyValueException&lt;string&gt;("x") picks the message constructor instead, because
        /// string matches it exactly, so "x" becomes the message.
        /// </summary>
        public HEmptyValueException(object associatedData) : base(associatedData) { }
        public HEmptyValueException(string message, T associatedData) : base(message, associatedData) { }
        public HEmptyValueException(System.Exception innerException, T associatedData) : base(innerException, associatedData) { }
        public HEmptyValueException(string message, System.Exception innerException, T associatedData) : base(message, innerException, associatedData) { }

        public new T AssociatedData { get { return (T)base.AssociatedData; } set { base.AssociatedData = value; } }

        protected HEmptyValueException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Builds HEmptyValueException instances from a format string or from another exception.
    /// </summary>
    public static class HEmptyValueExceptionCreator
    {
        /// <summary>
        /// Both arguments must be non-null. string.Format throws FormatException when the text
        /// names a placeholder index beyond the parameters, for instance "{1}" with one parameter.
        /// </summary>
        public static HEmptyValueException Create(string messageFmt, params object[] parameters)
        {
            HArgChecking.VerifyNotNulls(messageFmt, parameters);
            return new HEmptyValueException(string.Format(messageFmt, parameters));
        }

        /// <summary>
        /// Only the chain text from GetErrorMessage is kept, with registered wrappers removed.
        /// error is not attached as InnerException, so its type and stack trace are not carried
        /// into the new exception.
        /// </summary>
        public static HEmptyValueException Create(System.Exception error)
        {
            HArgChecking.VerifyNotNulls(error);
            return new HEmptyValueException(HException.GetErrorMessage(error));
        }

        /// <summary>
        /// Runs CommonHelpers_Core.Access() before the first use of this class.
        /// </summary>
        static HEmptyValueExceptionCreator() { CommonHelpers_Core.Access(); }
    }

    /// <summary>
    /// Base for value-related errors. HEmptyValueException, HNullValueException and the generic
    /// forms of all three derive from it, so one handler covers them all.
    /// </summary>
    [System.Serializable]
    public class HIncorrectValueException : HException
    {
        public HIncorrectValueException() : base() { }
        public HIncorrectValueException(string message) : base(message) { }
        public HIncorrectValueException(string message, System.Exception innerException) : base(message, innerException) { }
        public HIncorrectValueException(object associatedData) : base(associatedData) { }
        public HIncorrectValueException(string message, object associatedData) : base(message, associatedData) { }
        public HIncorrectValueException(System.Exception innerException, object associatedData) : base(innerException, associatedData) { }
        public HIncorrectValueException(string message, System.Exception innerException, object associatedData) : base(message, innerException, associatedData) { }

        protected HIncorrectValueException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Typed twin. As with the other twins, the single-argument data constructor takes object, so
    /// for T = string a lone string argument is read as the message.
    /// </summary>
    public class HIncorrectValueException<T> : HIncorrectValueException
    {
        public HIncorrectValueException() : base() { }
        public HIncorrectValueException(string message) : base(message) { }
        public HIncorrectValueException(string message, System.Exception innerException) : base(message, innerException) { }
        public HIncorrectValueException(object associatedData) : base(associatedData) { }
        public HIncorrectValueException(string message, T associatedData) : base(message, associatedData) { }
        public HIncorrectValueException(System.Exception innerException, T associatedData) : base(innerException, associatedData) { }
        public HIncorrectValueException(string message, System.Exception innerException, T associatedData) : base(message, innerException, associatedData) { }

        public new T AssociatedData { get { return (T)base.AssociatedData; } set { base.AssociatedData = value; } }

        protected HIncorrectValueException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public static class HIncorrectValueExceptionCreator
    {
        /// <summary>
        /// Both arguments must be non-null; the message is built with string.Format.
        /// </summary>
        public static HIncorrectValueException Create(string messageFmt, params object[] parameters)
        {
            HArgChecking.VerifyNotNulls(messageFmt, parameters);
            return new HIncorrectValueException(string.Format(messageFmt, parameters));
        }

        /// <summary>
        /// Like the other creators, turns the chain into text with registered packing types
        /// removed, without keeping error itself.
        /// </summary>
        public static HIncorrectValueException Create(System.Exception error)
        {
            HArgChecking.VerifyNotNulls(error);
            return new HIncorrectValueException(HException.GetErrorMessage(error));
        }

        static HIncorrectValueExceptionCreator() { CommonHelpers_Core.Access(); }
    }

    /// <summary>
    /// Another kind of HIncorrectValueException, caught by handlers for that type.
    /// </summary>
    [System.Serializable]
    public class HNullValueException : HIncorrectValueException
    {
        public HNullValueException() : base() { }
        public HNullValueException(string message) : base(message) { }
        public HNullValueException(string message, System.Exception innerException) : base(message, innerException) { }
        public HNullValueException(object associatedData) : base(associatedData) { }
        public HNullValueException(string message, object associatedData) : base(message, associatedData) { }
        public HNullValueException(System.Exception innerException, object associatedData) : base(innerException, associatedData) { }
        public HNullValueException(string message, System.Exception innerException, object associatedData) : base(message, innerException, associatedData) { }

        protected HNullValueException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Derives from HIncorrectValueException, not from HNullValueException, so a catch for
    /// HNullValueException does not catch this typed form.
    /// </summary>
    public class HNullValueException<T> : HIncorrectValueException
    {
        public HNullValueException() : base() { }
        public HNullValueException(string message) : base(message) { }
        public HNullValueException(string message, System.Exception innerException) : base(message, innerException) { }
        public HNullValueException(object associatedData) : base(associatedData) { }
        public HNullValueException(string message, T associatedData) : base(message, associatedData) { }
        public HNullValueException(System.Exception innerException, T associatedData) : base(innerException, associatedData) { }
        public HNullValueException(string message, System.Exception innerException, T associatedData) : base(message, innerException, associatedData) { }

        public new T AssociatedData { get { return (T)base.AssociatedData; } set { base.AssociatedData = value; } }

        protected HNullValueException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Builds HNullValueException instances from a format string or from another exception's chain
    /// text.
    /// </summary>
    public static class HNullValueExceptionCreator
    {
        public static HNullValueException Create(string messageFmt, params object[] parameters)
        {
            HArgChecking.VerifyNotNulls(messageFmt, parameters);
            return new HNullValueException(string.Format(messageFmt, parameters));
        }

        public static HNullValueException Create(System.Exception error)
        {
            HArgChecking.VerifyNotNulls(error);
            return new HNullValueException(HException.GetErrorMessage(error));
        }

        static HNullValueExceptionCreator() { CommonHelpers_Core.Access(); }
    }

    /// <summary>
    /// Factory for System.InvalidOperationException with fixed texts. Unlike the other creators it
    /// formats through HString.FormatAsText.
    /// </summary>
    public static class HInvOpExceptionCreator
    {
        /// <summary>
        /// Each property read builds a new exception, so a shared instance is never thrown from two
        /// places.
        /// </summary>
        public static System.InvalidOperationException EmptyCollection { get { return new System.InvalidOperationException("Collection is empty."); } }
        public static System.InvalidOperationException InvalidStaticOperation { get { return new System.InvalidOperationException("Invalid static operation."); } }

        /// <summary>
        /// The name is inserted in quotes; "Width" gives: Property was not specified: "Width".
        /// </summary>
        public static System.InvalidOperationException PropertyWasNotSpecified(string name)
        {
            HArgChecking.VerifyNotNull(name);
            return Create("Property was not specified: \"{0}\".", name);
        }

        /// <summary>
        /// The object's runtime type is formatted into the text, so the message names the concrete
        /// type, not the declared one.
        /// </summary>
        public static System.InvalidOperationException ObjectMustBeDisposedSynchronously(object obj)
        {
            HArgChecking.VerifyNotNull(obj);
            return Create("Object of type \"{0}\" must be disposed synchronously.", obj.GetType());
        }

        /// <summary>
        /// Both arguments must be non-null before formatting.
        /// </summary>
        public static System.InvalidOperationException Create(string messageFmt, params object[] parameters)
        {
            HArgChecking.VerifyNotNulls(messageFmt, parameters);
            return new System.InvalidOperationException(HString.FormatAsText(messageFmt, parameters));
        }

        /// <summary>
        /// Runs CommonHelpers_Core.Access() before the first use of this class.
        /// </summary>
        static HInvOpExceptionCreator() { CommonHelpers_Core.Access(); }
    }

    /// <summary>
    /// Derives straight from HException, so it is not caught by handlers for the value-error types.
    /// </summary>
    [System.Serializable]
    public class HObjectNotFoundException : HException
    {
        public HObjectNotFoundException() : base() { }
        public HObjectNotFoundException(string message) : base(message) { }
        public HObjectNotFoundException(string message, System.Exception innerException) : base(message, innerException) { }
        public HObjectNotFoundException(object associatedData) : base(associatedData) { }
        public HObjectNotFoundException(string message, object associatedData) : base(message, associatedData) { }
        public HObjectNotFoundException(System.Exception innerException, object associatedData) : base(innerException, associatedData) { }
        public HObjectNotFoundException(string message, System.Exception innerException, object associatedData) : base(message, innerException, associatedData) { }

        protected HObjectNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Typed twin that derives from HObjectNotFoundException, so handlers for the plain type catch
    /// it too.
    /// </summary>
    public class HObjectNotFoundException<T> : HObjectNotFoundException
    {
        public HObjectNotFoundException() : base() { }
        public HObjectNotFoundException(string message) : base(message) { }
        public HObjectNotFoundException(string message, System.Exception innerException) : base(message, innerException) { }
        public HObjectNotFoundException(object associatedData) : base(associatedData) { }
        public HObjectNotFoundException(string message, T associatedData) : base(message, associatedData) { }
        public HObjectNotFoundException(System.Exception innerException, T associatedData) : base(innerException, associatedData) { }
        public HObjectNotFoundException(string message, System.Exception innerException, T associatedData) : base(message, innerException, associatedData) { }

        public new T AssociatedData { get { return (T)base.AssociatedData; } set { base.AssociatedData = value; } }

        protected HObjectNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Builds HObjectNotFoundException instances from a format string or from another exception's
    /// chain text.
    /// </summary>
    public static class HObjectNotFoundExceptionCreator
    {
        public static HObjectNotFoundException Create(string messageFmt, params object[] parameters)
        {
            HArgChecking.VerifyNotNulls(messageFmt, parameters);
            return new HObjectNotFoundException(string.Format(messageFmt, parameters));
        }

        public static HObjectNotFoundException Create(System.Exception error)
        {
            HArgChecking.VerifyNotNulls(error);
            return new HObjectNotFoundException(HException.GetErrorMessage(error));
        }

        static HObjectNotFoundExceptionCreator() { CommonHelpers_Core.Access(); }
    }

    /// <summary>
    /// Derives straight from HException; its built-in text is available through DefaultMessage.
    /// </summary>
    [System.Serializable]
    public class HOperationFailedException : HException
    {
        public HOperationFailedException() : base() { }
        public HOperationFailedException(string message) : base(message) { }
        public HOperationFailedException(string message, System.Exception innerException) : base(message, innerException) { }
        public HOperationFailedException(object associatedData) : base(associatedData) { }
        public HOperationFailedException(string message, object associatedData) : base(message, associatedData) { }
        public HOperationFailedException(System.Exception innerException, object associatedData) : base(innerException, associatedData) { }
        public HOperationFailedException(string message, System.Exception innerException, object associatedData) : base(message, innerException, associatedData) { }

        protected HOperationFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        #region Message text accessors
        /// <summary>
        /// Same lookup order as ThroughExceptionRethrownMessageFmt: a resource string for this
        /// getter first, then built-in text by UI language, and an assertion for any other
        /// language.
        /// </summary>
        public static string DefaultMessage
        {
            get
            {
                var temp = HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod());
                if (temp != null) { return temp; }
                switch (HInCodeSupportedLanguageSelector.UILanguage)
                {
                    case HInCodeSupportedLanguage.English: return "Operation failed.";
                    case HInCodeSupportedLanguage.Russian: return "Операция потерпела неудачу.";
                    default: throw HAssertionFailure.DEAD_BRANCH();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Typed twin that derives from HOperationFailedException, so handlers for the plain type catch
    /// it too.
    /// </summary>
    [System.Serializable]
    public class HOperationFailedException<T> : HOperationFailedException
    {
        public HOperationFailedException() : base() { }
        public HOperationFailedException(string message) : base(message) { }
        public HOperationFailedException(string message, System.Exception innerException) : base(message, innerException) { }
        public HOperationFailedException(object associatedData) : base(associatedData) { }
        public HOperationFailedException(string message, T associatedData) : base(message, associatedData) { }
        public HOperationFailedException(System.Exception innerException, T associatedData) : base(innerException, associatedData) { }
        public HOperationFailedException(string message, System.Exception innerException, T associatedData) : base(message, innerException, associatedData) { }

        public new T AssociatedData { get { return (T)base.AssociatedData; } set { base.AssociatedData = value; } }

        protected HOperationFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Builds HOperationFailedException instances, and its Do methods turn any failure of a
    /// delegate into one.
    /// </summary>
    public static class HOpFailedExceptionCreator
    {
        public static HOperationFailedException Create(string messageFmt, params object[] parameters)
        {
            HArgChecking.VerifyNotNulls(messageFmt, parameters);
            return new HOperationFailedException(string.Format(messageFmt, parameters));
        }

        public static HOperationFailedException Create(System.Exception error)
        {
            HArgChecking.VerifyNotNull(error);
            return new HOperationFailedException(HException.GetErrorMessage(error));
        }

        /// <summary>
        /// Runs the action and replaces any exception it throws, of whatever type, with an
        /// HOperationFailedException holding the chain's text. The original object and its stack
        /// trace are not kept, and an exception that is already an HOperationFailedException is
        /// wrapped again the same way.
        /// </summary>
        public static void Do(System.Action action)
        {
            HArgChecking.VerifyNotNull(action);
            try { action(); }
            catch (System.Exception e) { throw Create(e); }
        }

        /// <summary>
        /// Returns the function's result unchanged on success; a failure is replaced exactly as in
        /// Do(Action).
        /// </summary>
        public static T Do<T>(System.Func<T> function)
        {
            HArgChecking.VerifyNotNull(function);
            try { return function(); }
            catch (System.Exception e) { throw Create(e); }
        }

        static HOpFailedExceptionCreator() { CommonHelpers_Core.Access(); }
    }

    /// <summary>
    /// Builds HReadonlyObjectAccessException instances from a format string or from another
    /// exception's chain text.
    /// </summary>
    public static class HReadonlyObjAccessExceptionCreator
    {
        public static HReadonlyObjectAccessException Create(string messageFmt, params object[] parameters)
        {
            HArgChecking.VerifyNotNulls(messageFmt, parameters);
            return new HReadonlyObjectAccessException(string.Format(messageFmt, parameters));
        }

        public static HReadonlyObjectAccessException Create(System.Exception error)
        {
            HArgChecking.VerifyNotNulls(error);
            return new HReadonlyObjectAccessException(HException.GetErrorMessage(error));
        }

        static HReadonlyObjAccessExceptionCreator() { CommonHelpers_Core.Access(); }
    }

    /// <summary>
    /// Derives straight from HException; handlers for the value-error types do not catch it.
    /// </summary>
    [System.Serializable]
    public class HReadonlyObjectAccessException : HException
    {
        public HReadonlyObjectAccessException() : base() { }
        public HReadonlyObjectAccessException(string message) : base(message) { }
        public HReadonlyObjectAccessException(string message, System.Exception innerException) : base(message, innerException) { }
        public HReadonlyObjectAccessException(object associatedData) : base(associatedData) { }
        public HReadonlyObjectAccessException(string message, object associatedData) : base(message, associatedData) { }
        public HReadonlyObjectAccessException(System.Exception innerException, object associatedData) : base(innerException, associatedData) { }
        public HReadonlyObjectAccessException(string message, System.Exception innerException, object associatedData) : base(message, innerException, associatedData) { }

        protected HReadonlyObjectAccessException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Typed twin that derives from HReadonlyObjectAccessException, so handlers for the plain type
    /// catch it too.
    /// </summary>
    public class HReadonlyObjectAccessException<T> : HReadonlyObjectAccessException
    {
        public HReadonlyObjectAccessException() : base() { }
        public HReadonlyObjectAccessException(string message) : base(message) { }
        public HReadonlyObjectAccessException(string message, System.Exception innerException) : base(message, innerException) { }
        public HReadonlyObjectAccessException(object associatedData) : base(associatedData) { }
        public HReadonlyObjectAccessException(string message, T associatedData) : base(message, associatedData) { }
        public HReadonlyObjectAccessException(System.Exception innerException, T associatedData) : base(innerException, associatedData) { }
        public HReadonlyObjectAccessException(string message, System.Exception innerException, T associatedData) : base(message, innerException, associatedData) { }

        public new T AssociatedData { get { return (T)base.AssociatedData; } set { base.AssociatedData = value; } }

        protected HReadonlyObjectAccessException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Derives straight from HException, separate from HOperationFailedException, so the two are
    /// told apart by type.
    /// </summary>
    [System.Serializable]
    public class HUnsuccessException : HException
    {
        public HUnsuccessException() : base() { }
        public HUnsuccessException(string message) : base(message) { }
        public HUnsuccessException(string message, System.Exception innerException) : base(message, innerException) { }
        public HUnsuccessException(object associatedData) : base(associatedData) { }
        public HUnsuccessException(string message, object associatedData) : base(message, associatedData) { }
        public HUnsuccessException(System.Exception innerException, object associatedData) : base(innerException, associatedData) { }
        public HUnsuccessException(string message, System.Exception innerException, object associatedData) : base(message, innerException, associatedData) { }

        protected HUnsuccessException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Typed twin that derives from HUnsuccessException, so handlers for the plain type catch it
    /// too.
    /// </summary>
    public class HUnsuccessException<T> : HUnsuccessException
    {
        public HUnsuccessException() : base() { }
        public HUnsuccessException(string message) : base(message) { }
        public HUnsuccessException(string message, System.Exception innerException) : base(message, innerException) { }
        public HUnsuccessException(object associatedData) : base(associatedData) { }
        public HUnsuccessException(string message, T associatedData) : base(message, associatedData) { }
        public HUnsuccessException(System.Exception innerException, T associatedData) : base(innerException, associatedData) { }
        public HUnsuccessException(string message, System.Exception innerException, T associatedData) : base(message, innerException, associatedData) { }

        public new T AssociatedData { get { return (T)base.AssociatedData; } set { base.AssociatedData = value; } }

        protected HUnsuccessException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Builds HUnsuccessException instances, and its Do methods turn any failure of a delegate into
    /// one.
    /// </summary>
    public static class HUnsuccessExceptionCreator
    {
        public static HUnsuccessException Create(string messageFmt, params object[] parameters)
        {
            HArgChecking.VerifyNotNulls(messageFmt, parameters);
            return new HUnsuccessException(string.Format(messageFmt, parameters));
        }

        public static HUnsuccessException Create(System.Exception error)
        {
            HArgChecking.VerifyNotNulls(error);
            return new HUnsuccessException(HException.GetErrorMessage(error));
        }

        /// <summary>
        /// Same contract as HOpFailedExceptionCreator.Do, but failures come out as
        /// HUnsuccessException, which callers can tell apart by type.
        /// </summary>
        public static void Do(System.Action action)
        {
            HArgChecking.VerifyNotNull(action);
            try { action(); }
            catch (System.Exception e) { throw Create(e); }
        }

        /// <summary>
        /// Returns the function's result on success; any exception becomes an HUnsuccessException
        /// carrying only the chain's text.
        /// </summary>
        public static T Do<T>(System.Func<T> function)
        {
            HArgChecking.VerifyNotNull(function);
            try { return function(); }
            catch (System.Exception e) { throw Create(e); }
        }

        /// <summary>
        /// Runs CommonHelpers_Core.Access() before the first use of this class.
        /// </summary>
        static HUnsuccessExceptionCreator() { CommonHelpers_Core.Access(); }
    }
}
