/*
 * Helpers turn exceptions into message text and strip "packing" wrappers, meaning exceptions whose
 * only role is to carry another one. The wrapper types live in a lock-guarded list that starts
 * with AggregateException and TargetInvocationException. BypassPackingExceptions walks inward
 * while the current exception is of a registered type and has a single inner exception.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace bratalio
{
	#region except
	public static class except
	{
		private static readonly object packingSync = new object();

		/// <summary>
		/// All reads and writes of this list take packingSync. Readers receive an array copy, so
		/// they iterate it without holding the lock.
		/// </summary>
		private static readonly List<Type> registeredPackingTypes = new List<Type> {
			typeof(AggregateException),
			typeof(TargetInvocationException),
		};

		public static string Message(Exception e)
		{
			return e?.Message ?? string.Empty;
		}

		public static string SignificantMessage(Exception e)
		{
			return Message(BypassPackingExceptions(e));
		}

		public static string SignificantMessage(Exception e, params Type[] packingExceptionTypes)
		{
			return Message(BypassPackingExceptions(e, packingExceptionTypes));
		}

		public static string EM(Exception e)
		{
			return SignificantMessage(e);
		}

		public static string EM(Exception e, params Type[] packingExceptionTypes)
		{
			return SignificantMessage(e, packingExceptionTypes);
		}

		public static string ComposeMessage(Exception e)
		{
			return ComposeMessage(e, withStackTrace:false);
		}

		/// <summary>
		/// The result has the form "Full.Type.Name: message". A null exception gives an empty
		/// string, and the stack trace is appended only when requested and not empty.
		/// </summary>
		public static string ComposeMessage(Exception e, bool withStackTrace)
		{
			if( e == null ) {
				return string.Empty;
			}

			var result = $"{e.GetType().FullName}: {e.Message}";

			if( withStackTrace && !string.IsNullOrEmpty(e.StackTrace) ) {
				result += "\r\n" + e.StackTrace;
			}

			return result;
		}

		public static string ChainedMessage(Exception e)
		{
			return ChainedMessage(e, withStackTrace:false);
		}

		public static string ChainedMessage(Exception e, bool withStackTrace)
		{
			return ChainedMessage(e, withStackTrace, separateItems:false);
		}

		/// <summary>
		/// Walks the InnerException chain from the outer exception inward. For example, an
		/// InvalidOperationException "a" wrapping an IOException "b" gives
		/// "System.InvalidOperationException: a ---&gt; System.IO.IOException: b". A null exception
		/// gives an empty string.
		/// </summary>
		public static string ChainedMessage(Exception e, bool withStackTrace, bool separateItems)
		{
			var builder = new StringBuilder();

			for( var current = e; current != null; current = current.InnerException ) {
				if( builder.Length != 0 ) {
					builder.Append(separateItems ? "\r\n\r\n" : " ---> ");
				}
				builder.Append(ComposeMessage(current, withStackTrace));
			}

			return builder.ToString();
		}

		/// <summary>
		/// Flatten merges nested aggregates into one list. Only a single inner exception is
		/// unwrapped, and zero or several inners give null, so a bypass stops at that aggregate.
		/// </summary>
		public static Exception GetFlattenedInner(Exception e)
		{
			if( e is AggregateException aggregate ) {
				var inners = aggregate.Flatten().InnerExceptions;
				return inners.Count == 1 ? inners[0] : null;
			}

			return e?.InnerException;
		}

		public static bool IsPackingException(Exception e)
		{
			return IsOfPackingType(e, PackingExceptionTypes());
		}

		public static Exception BypassPackingExceptions(Exception e)
		{
			return BypassPackingExceptions(e, PackingExceptionTypes());
		}

		/// <summary>
		/// The loop stops at the first exception that is not a packing type, or at a packing
		/// exception with no single inner exception, so the result can still be a wrapper.
		/// </summary>
		public static Exception BypassPackingExceptions(Exception e, params Type[] packingExceptionTypes)
		{
			var current = e;

			while( current != null && IsOfPackingType(current, packingExceptionTypes) ) {
				var inner = GetFlattenedInner(current);
				if( inner == null ) {
					break;
				}
				current = inner;
			}

			return current;
		}

		public static Type[] PackingExceptionTypes()
		{
			lock( packingSync ) {
				return registeredPackingTypes.ToArray();
			}
		}

		/// <summary>
		/// Null and duplicate registrations are ignored.
		/// </summary>
		public static void RegisterPackingException(Type exceptionType)
		{
			if( exceptionType == null ) {
				return;
			}

			lock( packingSync ) {
				if( !registeredPackingTypes.Contains(exceptionType) ) {
					registeredPackingTypes.Add(exceptionType);
				}
			}
		}

		public static void UnregisterPackingException(Type exceptionType)
		{
			if( exceptionType == null ) {
				return;
			}

			lock( packingSync ) {
				registeredPackingTypes.Remove(exceptionType);
			}
		}

		public static void RegisterPackingExceptions(params Type[] exceptionTypes)
		{
			foreach( var exceptionType in exceptionTypes ?? Type.EmptyTypes ) {
				RegisterPackingException(exceptionType);
			}
		}

		public static void UnregisterPackingExceptions(params Type[] exceptionTypes)
		{
			foreach( var exceptionType in exceptionTypes ?? Type.EmptyTypes ) {
				UnregisterPackingException(exceptionType);
			}
		}

		private static bool IsOfPackingType(Exception e, Type[] packingExceptionTypes)
		{
			// IsInstanceOfType makes subclasses of a registered type count as packing too. Null
			// entries in the array are skipped.
			return e != null && packingExceptionTypes != null && packingExceptionTypes.Any(type => type != null && type.IsInstanceOfType(e));
		}
	}
	#endregion
}
