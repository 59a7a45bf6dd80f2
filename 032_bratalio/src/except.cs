using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace bratalio
{
    using TY = type;

/// <summary>
/// Builds messages from exception chains; some wrapper types are registered as "packing" exceptions
/// and skipped.
/// </summary>
public static class except
{
    private static readonly Dictionary <Type, object>   _packingRegistrations;
    private static readonly object                      _syncRoot;

/*
 *  Simple reporting methods.
 */

    public static string Message (Exception e) => !e.Message.IsNLWS() ? e.Message : e.GetType().ToString();

    ///  Returns message of a first inner exception in the bypassed exception chain or of the cathed exception itself.

    public static string SignificantMessage (Exception e) => Message(e.BypassPackingExceptions());

    ///  Returns message of a first inner exception in the bypassed exception chain or of the cathed exception itself
    ///  with explicitly defined bypassed types of exceptions.

    public static string SignificantMessage (Exception e, params Type[] packingExceptionTypes) =>
        Message(e.BypassPackingExceptions(packingExceptionTypes));

    /*
     *  A kind of Error Management for "catch { }" clause.
     */

    public static string EM (Exception e) => EM(e, PackingExceptionTypes());

    /// <summary>
    /// The chain follows GetFlattenedInner, so an AggregateException's inner exceptions are
    /// flattened first. Bullets are used only when more than one item remains.
    /// </summary>
    public static string EM (Exception e, params Type[] packingExceptionTypes)
    {
        VerifyExceptionArgTypes(packingExceptionTypes);

        List<Exception> exceptions = new List<Exception>();

        for ( Exception current = e; current != null; current = current.GetFlattenedInner())
            if ( !TY.IsValueOneOf(current, packingExceptionTypes) )
                exceptions.Add(current);

        // If every item in the chain is a packing exception, the outer message is used instead of
        // an empty string.
        if ( exceptions.Count == 0 ) return Message(e);
        StringBuilder message = new StringBuilder();
        for ( int i = 0; i < exceptions.Count; i ++ )
        {
            if ( i > 0 ) message.AppendLine();
            if ( exceptions.Count > 1 )
            {
                message.Append('•');
                message.Append(' ');
            }

            message.Append(Message(exceptions[i]));
        }

        return message.ToString();
    }

    public static string ComposeMessage (Exception e) => ComposeMessage(e, false);

    ///  Note: If withStackTrace == true and e.StackTrace is not a valid thing, it will be ignored.
    ///  I.e. typicallly this method does not throw exceptions.

    public static string ComposeMessage (Exception e, bool withStackTrace)
    {
        StringBuilder message = new StringBuilder();
        message.Append(e.GetType());
        message.Append(": ");
        message.Append(e.Message);
        if ( withStackTrace )
        {
            string stackTrace = e.StackTrace;
            if ( stackTrace != null )
            {
                message.AppendLine();
                message.Append(stackTrace);
            }
        }

        return message.ToString();
    }

    public static string ChainedMessage (Exception e) => ChainedMessage(e, false, false);

    ///  Note: If withStackTrace == true and e.StackTrace is not a valid thing, it will be ignored.
    ///  I.e. typicallly this method does not throw exceptions.

    public static string ChainedMessage (Exception e, bool withStackTrace) => ChainedMessage(e, withStackTrace, false);

    ///  Note: If withStackTrace == true and e.StackTrace is not a valid thing, it will be ignored.
    ///  I.e. typicallly this method does not throw exceptions.

    public static string ChainedMessage (Exception e, bool withStackTrace, bool separateItems)
    {
        StringBuilder message = new StringBuilder();

        for ( Exception current = e; current != null; current = current.GetFlattenedInner())
        {
            if ( !ReferenceEquals(current, e) )
            {
                message.AppendLine();
                if ( separateItems ) message.AppendLine();
            }

            // This tests the outer exception, not current, so either every line gets a bullet or
            // none does.
            if ( e.InnerException != null )
            {
                message.Append('•');
                message.Append(' ');
            }

            message.Append(ComposeMessage(current, withStackTrace));
        }

        return message.ToString();
    }

    /// <summary>
    /// Flatten() removes nested aggregates, but only its own InnerException (the first inner one)
    /// is followed next, so sibling exceptions are skipped.
    /// </summary>
    public static Exception GetFlattenedInner (this Exception e)
    {
        Exception r = e.InnerException;
        return r is AggregateException ag ? ag.Flatten() : r;
    }

/*
 *  Public methods for handling packing exceptions.
 */

    private static string NormalMessage (string message) => message != null ? message.TXT() : "";

    public static bool IsPackingException (this Exception e)
    {
        // The type must match exactly, so subclasses of a registered type are not treated as
        // packing exceptions.
        lock (_syncRoot) return _packingRegistrations.ContainsKey(e.GetType());
    }

    /// Returns the first exception in the chain that is not registered as packing exception, or e itself if there is none.

    public static Exception BypassPackingExceptions (this Exception e)
    {
        // The lock is re-entered by IsPackingException, which is allowed because Monitor locks are
        // reentrant.
        lock (_syncRoot)
        {
            for ( Exception current = e; current != null; current = current.GetFlattenedInner()) if ( !current.IsPackingException() )
                return current;
        }

        return e;
    }

    public static Exception BypassPackingExceptions (this Exception e, params Type[] packingExceptionTypes)
    {
        VerifyExceptionArgTypes(packingExceptionTypes);

        for ( Exception current = e; current != null; current = current.GetFlattenedInner()) if ( !TY.IsValueOneOf(current, packingExceptionTypes) )
            return current;

        return e;
    }

    /// <summary>
    /// Returns a copy made under the lock, so callers can iterate it without holding the lock.
    /// </summary>
    public static Type[] PackingExceptionTypes ()
    {
        lock (_syncRoot)
        {
            ICollection<Type> keys = _packingRegistrations.Keys;
            Type[] exceptionTypes = new Type[keys.Count];
            keys.CopyTo(exceptionTypes, 0);
            return exceptionTypes;
        }
    }

    public static void RegisterPackingException (Type exceptionType)
    {
        VerifyExceptionArgType(exceptionType);

        // The value is unused; the dictionary works as a set, so registering a type twice has no
        // extra effect.
        lock (_syncRoot) _packingRegistrations[exceptionType] = null;
    }

    public static void UnregisterPackingException (Type exceptionType)
    {
        VerifyExceptionArgType(exceptionType);

        lock (_syncRoot) _packingRegistrations.Remove(exceptionType);
    }

    public static void RegisterPackingExceptions (params Type[] exceptionTypes)
    {
        VerifyExceptionArgTypes(exceptionTypes);

        // One lock is held for the whole batch, so no other thread sees a partial registration.
        lock (_syncRoot)
            foreach ( Type type in exceptionTypes ) RegisterPackingException(type);
    }

    public static void UnregisterPackingExceptions (params Type[] exceptionTypes)
    {
        VerifyExceptionArgTypes(exceptionTypes);

        lock (_syncRoot)
            foreach ( Type type in exceptionTypes ) UnregisterPackingException(type);
    }

/*
 *  Private service methods.
 */

    private static void VerifyExceptionArgType (Type exceptionType)
    {
        if ( !TY.IsTypeOf<Exception>(exceptionType) )
            throw new ArgumentException("Exception type was expected for exceptionType parameter.");
    }

    private static void VerifyExceptionArgTypes (Type[] exceptionTypes)
    {
        // Every type is checked before anything is registered, so a bad array leaves the registry
        // unchanged. A null element throws before any lock is taken.
        foreach ( Type type in exceptionTypes ) if ( !TY.IsTypeOf<Exception>(type) )
            throw new ArgumentException("Array of exception types was expected for exceptionTypes parameter.");
    }

#pragma warning disable CA1801
    private static E MarkWith <E> (E exeption, object marker) where E: Exception
    {
        exeption.Data[marker] = true;
        return exeption;
    }

    private static bool IsMarkedWith <E> (E exeption, object marker) where E: Exception =>
        Equals(exeption.Data[marker], true);
#pragma warning restore CA1801

/*
 *  Static constructor.
 */

    static except ()
    {
        // Both fields must exist before RegisterPackingExceptions runs, because it locks
        // _syncRoot.
        _packingRegistrations = new Dictionary<Type, object>();
        _syncRoot = new object();

        // These three types are skipped by default because they only wrap the real error from
        // reflection calls, type initializers and tasks.
        RegisterPackingExceptions(typeof(TargetInvocationException), typeof(TypeInitializationException),
            typeof(AggregateException));
    }
}
}
