/*
 * Wraps a block of code with start and finish trace lines and error logging, in both synchronous
 * and async forms. A block is named by a string, by a MethodBase, or by a type plus the caller's
 * member name. Public overloads capture the calling assembly and pass it to private DoFrom or
 * DoFrom_A, which print a start line, run the block, log and rethrow any exception, and print a
 * finish line in every case. Overloads taking a condition run the block untraced when it is false.
 * The Print family forwards text with a category to DetailedPrint helpers on the calling assembly.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using __ = System.Action;

namespace bratalio
{
	#region Trace
	/// <summary>
	/// Что-то типа утилит трассировки.
	/// </summary>
	public static class trace /*in namespace bratalio*/
	{
		/// <summary>
		/// NoInlining matters here. Assembly.GetCallingAssembly reports the assembly of the method
		/// that called the current one, and inlining this wrapper into its caller would shift that
		/// frame and report the wrong assembly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Do(string blockName, __ block)
		{
			DoFrom(Assembly.GetCallingAssembly(), blockName, block);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Do([req] MethodBase method, __ block)
		{
			DoFrom(Assembly.GetCallingAssembly(), method, false, block);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Do([req] MethodBase method, bool expanded, __ block)
		{
			DoFrom(Assembly.GetCallingAssembly(), method, expanded, block);
		}

		/// <summary>
		/// The compiler fills memberName with the calling member's name, and MethodOf looks it up
		/// on objectType. If no match is found, a null method reaches the contract.require check in
		/// DoFrom.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Do(Type objectType, __ block, [CallerMemberName] string memberName = "")
		{
			DoFrom(Assembly.GetCallingAssembly(), MethodOf(objectType, memberName), false, block);
		}

		/// <summary>
		/// With condition false the block runs directly, with no start or finish line and no error
		/// logging.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Do(bool condition, string blockName, __ block)
		{
			if( condition ) {
				DoFrom(Assembly.GetCallingAssembly(), blockName, block);
			} else {
				block();
			}
		}

		/// <summary>
		/// The method argument is checked before the condition, so a null method is rejected even
		/// when tracing is off.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Do(bool condition, [req] MethodBase method, __ block)
		{
			contract.require(method != null, () => method);

			if( condition ) {
				DoFrom(Assembly.GetCallingAssembly(), method, false, block);
			} else {
				block();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Do(bool condition, [req] MethodBase method, bool expanded, __ block)
		{
			contract.require(method != null, () => method);

			if( condition ) {
				DoFrom(Assembly.GetCallingAssembly(), method, expanded, block);
			} else {
				block();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Do(bool condition, Type objectType, __ block, [CallerMemberName] string memberName = "")
		{
			if( condition ) {
				DoFrom(Assembly.GetCallingAssembly(), MethodOf(objectType, memberName), false, block);
			} else {
				block();
			}
		}

		/// <summary>
		/// The thread id and caller text are resolved once, so every line for the block shares
		/// them. The error line comes before the finish line, since finally runs after the catch.
		/// throw; rethrows with the original stack trace. Lines are printed against this library's
		/// assembly, and callingAssembly only supplies the caller text.
		/// </summary>
		private static void DoFrom(Assembly callingAssembly, string blockName, __ block)
		{
			blockName = blockName.valueOrDefault();

			var currAssembly = Assembly.GetExecutingAssembly();
			var currThread = currentThread();
			var currThreadId = currThread.resolveId();
			var callerPresentation = callingAssembly.CallerPresentation();

			currAssembly.DetailedPrintOperation(currThreadId, $"Start {blockName}", callerPresentation);
			try {
				block();
			} catch( Exception e ) {
				currAssembly.DetailedPrintError(currThreadId, e);
				throw;
			} finally {
				currAssembly.DetailedPrintOperation(currThreadId, $"Finish {blockName}", callerPresentation);
			}
		}

		/// <summary>
		/// expanded chooses the full signature over the short one as the block name printed by
		/// TracePrintBegin.
		/// </summary>
		private static void DoFrom(Assembly callingAssembly, [req] MethodBase method, bool expanded, __ block)
		{
			contract.require(method != null, () => method);

			var blockName = expanded
				? $"{method.MethodFullSignature()}"
				: $"{method.MethodShortSignature()}"
				;

			var currAssembly = Assembly.GetExecutingAssembly();
			var currThread = currentThread();
			var currThreadId = currThread.resolveId();
			var callerPresentation = callingAssembly.CallerPresentation();

			method.TracePrintBegin(currAssembly, currThreadId, callerPresentation, blockName);
			try {
				block();
			} catch( Exception e ) {
				method.TracePrintError(currAssembly, currThreadId, e);
				throw;
			} finally {
				method.TracePrintEnd(currAssembly, currThreadId, callerPresentation);
			}
		}

		/// <summary>
		/// This overload is not async and returns DoFrom_A's task directly. The calling assembly is
		/// therefore read synchronously in this non-inlined frame, before any await could change
		/// the stack.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Task Do_A(string blockName, Func<Task> blockA)
		{
			return DoFrom_A(Assembly.GetCallingAssembly(), blockName, blockA);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Task Do_A([req] MethodBase method, Func<Task> blockA)
		{
			return DoFrom_A(Assembly.GetCallingAssembly(), method, expanded:false, blockA);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Task Do_A([req] MethodBase method, bool expanded, Func<Task> blockA)
		{
			return DoFrom_A(Assembly.GetCallingAssembly(), method, expanded, blockA);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Task Do_A(Type objectType, Func<Task> blockA, [CallerMemberName] string memberName = "")
		{
			return DoFrom_A(Assembly.GetCallingAssembly(), objectType, blockA, memberName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Task Do_A(bool condition, string blockName, Func<Task> blockA)
		{
			return DoFrom_A(Assembly.GetCallingAssembly(), condition, blockName, blockA);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Task Do_A(bool condition, [req] MethodBase method, Func<Task> blockA)
		{
			return DoFrom_A(Assembly.GetCallingAssembly(), condition, method, expanded:false, blockA);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Task Do_A(bool condition, [req] MethodBase method, bool expanded, Func<Task> blockA)
		{
			return DoFrom_A(Assembly.GetCallingAssembly(), condition, method, expanded, blockA);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Task Do_A(bool condition, Type objectType, Func<Task> blockA, [CallerMemberName] string memberName = "")
		{
			return DoFrom_A(Assembly.GetCallingAssembly(), condition, objectType, blockA, memberName);
		}

		/// <summary>
		/// The thread id is taken before the await, so the finish line reports the thread the block
		/// started on, even if the continuation resumes on another thread.
		/// </summary>
		private static async Task DoFrom_A(Assembly callingAssembly, string blockName, Func<Task> blockA)
		{
			blockName = blockName.valueOrDefault();

			var currAssembly = Assembly.GetExecutingAssembly();
			var currThread = currentThread();
			var currThreadId = currThread.resolveId();
			var callerPresentation = callingAssembly.CallerPresentation();

			currAssembly.DetailedPrintOperation(currThreadId, $"Start {blockName}", callerPresentation);
			try {
				await blockA();
			} catch( Exception e ) {
				currAssembly.DetailedPrintError(currThreadId, e);
				throw;
			} finally {
				currAssembly.DetailedPrintOperation(currThreadId, $"Finish {blockName}", callerPresentation);
			}
		}

		private static async Task DoFrom_A(Assembly callingAssembly, [req] MethodBase method, bool expanded, Func<Task> blockA)
		{
			contract.require(method != null, () => method);

			var blockName = expanded
				? $"{method.MethodFullSignature()}"
				: $"{method.MethodShortSignature()}"
				;

			var currAssembly = Assembly.GetExecutingAssembly();
			var currThread = currentThread();
			var currThreadId = currThread.resolveId();
			var callerPresentation = callingAssembly.CallerPresentation();

			method.TracePrintBegin(currAssembly, currThreadId, callerPresentation, blockName);
			try {
				await blockA();
			} catch( Exception e ) {
				method.TracePrintError(currAssembly, currThreadId, e);
				throw;
			} finally {
				method.TracePrintEnd(currAssembly, currThreadId, callerPresentation);
			}
		}

		private static async Task DoFrom_A(Assembly callingAssembly, Type objectType, Func<Task> blockA, string memberName)
		{
			await DoFrom_A(callingAssembly, MethodOf(objectType, memberName), expanded:false, blockA);
		}

		/// <summary>
		/// When condition is false, the block's task is awaited with no trace output. Its
		/// exceptions still propagate to the caller.
		/// </summary>
		private static async Task DoFrom_A(Assembly callingAssembly, bool condition, string blockName, Func<Task> blockA)
		{
			if( condition ) {
				await DoFrom_A(callingAssembly, blockName, blockA);
			} else {
				await blockA();
			}
		}

		private static async Task DoFrom_A(Assembly callingAssembly, bool condition, [req] MethodBase method, bool expanded, Func<Task> blockA)
		{
			if( condition ) {
				await DoFrom_A(callingAssembly, method, expanded, blockA);
			} else {
				await blockA();
			}
		}

		/// <summary>
		/// This repeats the work of the objectType overload inline rather than calling it. The
		/// method lookup happens only when condition is true.
		/// </summary>
		private static async Task DoFrom_A(Assembly callingAssembly, bool condition, Type objectType, Func<Task> blockA, string memberName)
		{
			if( condition ) {
				await DoFrom_A(callingAssembly, MethodOf(objectType, memberName), expanded:false, blockA);
			} else {
				await blockA();
			}
		}

		/// <summary>
		/// Searches methods and constructors of every visibility and binding. With overloads it
		/// takes the first match, and reflection does not promise any order. CallerMemberName gives
		/// ".ctor" inside a constructor, which matches here. Inside a property accessor it gives
		/// the property name, which matches no method, so the result is null.
		/// </summary>
		private static MethodBase MethodOf(Type objectType, string memberName)
		{
			return objectType
				.GetMember(memberName, MemberTypes.Method | MemberTypes.Constructor, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
				.OfType<MethodBase>()
				.FirstOrDefault();
		}

		/// <summary>
		/// Conditional("TRACE") drops each call, including evaluation of its arguments, from
		/// callers compiled without TRACE.
		/// </summary>
		[Conditional("TRACE")]
		public static void Print()
		{
			// default(string) picks the string-message overload of DetailedPrint, and both message
			// arguments are empty.
			Assembly.GetCallingAssembly().DetailedPrint(TraceMessageCategory.Normal, default, default(string));
		}

		[Conditional("TRACE")]
		public static void Print(string message)
		{
			Assembly.GetCallingAssembly().DetailedPrint(TraceMessageCategory.Normal, default, message);
		}

		[Conditional("TRACE")]
		public static void Print(string messageFmt, params object[] args)
		{
			Assembly.GetCallingAssembly().DetailedPrint(TraceMessageCategory.Normal, default, messageFmt, args);
		}

		[Conditional("TRACE")]
		public static void Print(object obj)
		{
			// A null object prints a null message instead of throwing.
			Assembly.GetCallingAssembly().DetailedPrint(TraceMessageCategory.Normal, default, obj?.ToString());
		}

		[Conditional("TRACE")]
		public static void Print(TraceMessageCategory messageCategory, string message)
		{
			Assembly.GetCallingAssembly().DetailedPrint(messageCategory, default, message);
		}

		[Conditional("TRACE")]
		public static void Print(TraceMessageCategory messageCategory, string messageFmt, params object[] args)
		{
			Assembly.GetCallingAssembly().DetailedPrint(messageCategory, default, messageFmt, args);
		}

		/// <summary>
		/// This forwards to the Conditional Print overload, so PrintInfo is dropped or kept with it
		/// under TRACE.
		/// </summary>
		[Conditional("TRACE")]
		public static void PrintInfo(string message)
		{
			Print(TraceMessageCategory.Info, message);
		}

		[Conditional("TRACE")]
		public static void PrintInfo(string messageFmt, params object[] args)
		{
			Print(TraceMessageCategory.Info, messageFmt, args);
		}

		[Conditional("TRACE")]
		public static void PrintComment(string message)
		{
			Assembly.GetCallingAssembly().DetailedPrintComment(default, message);
		}

		[Conditional("TRACE")]
		public static void PrintComment(string messageFmt, params object[] args)
		{
			Assembly.GetCallingAssembly().DetailedPrintComment(default, messageFmt, args);
		}

		[Conditional("TRACE")]
		public static void PrintWarning(string message)
		{
			Print(TraceMessageCategory.Warning, message);
		}

		[Conditional("TRACE")]
		public static void PrintWarning(string messageFmt, params object[] args)
		{
			Print(TraceMessageCategory.Warning, messageFmt, args);
		}

		[Conditional("TRACE")]
		public static void PrintError(string message)
		{
			Print(TraceMessageCategory.Error, message);
		}

		[Conditional("TRACE")]
		public static void PrintError(string messageFmt, params object[] args)
		{
			Print(TraceMessageCategory.Error, messageFmt, args);
		}

		[Conditional("TRACE")]
		public static void PrintError(Exception e)
		{
			Assembly.GetCallingAssembly().DetailedPrintError(default, e);
		}

		[Conditional("TRACE")]
		public static void PrintOperation(string message)
		{
			Assembly.GetCallingAssembly().DetailedPrintOperation(default, message);
		}

		[Conditional("TRACE")]
		public static void PrintOperation(string messageFmt, params object[] args)
		{
			Assembly.GetCallingAssembly().DetailedPrintOperation(default, messageFmt, args);
		}

		/// <summary>
		/// informationCategory chooses the Info category over the plain operation message for the
		/// same text.
		/// </summary>
		[Conditional("TRACE")]
		public static void PrintOperation(bool informationCategory, string message)
		{
			if( informationCategory ) {
				PrintInfo(message);
			} else {
				PrintOperation(message);
			}
		}

		[Conditional("TRACE")]
		public static void PrintOperation(bool informationCategory, string messageFmt, params object[] args)
		{
			if( informationCategory ) {
				PrintInfo(messageFmt, args);
			} else {
				PrintOperation(messageFmt, args);
			}
		}

		/// <summary>
		/// The caption and details are passed as lambdas that ignore their argument and return the
		/// captured strings.
		/// </summary>
		[Conditional("TRACE")]
		public static void DetailedPrint(string caption, string details)
		{
			Assembly.GetCallingAssembly().DetailedPrint(TraceMessageCategory.Normal, _ => caption, _ => details);
		}

		[Conditional("TRACE")]
		public static void DetailedPrint(string caption, string detailsFmt, params object[] args)
		{
			Assembly.GetCallingAssembly().DetailedPrint(TraceMessageCategory.Normal, _ => caption, detailsFmt, args);
		}

		[Conditional("TRACE")]
		public static void DetailedPrint(TraceMessageCategory messageCategory, string caption, string details)
		{
			Assembly.GetCallingAssembly().DetailedPrint(messageCategory, _ => caption, _ => details);
		}

		[Conditional("TRACE")]
		public static void DetailedPrint(TraceMessageCategory messageCategory, string caption, string detailsFmt, params object[] args)
		{
			Assembly.GetCallingAssembly().DetailedPrint(messageCategory, _ => caption, detailsFmt, args);
		}

		[Conditional("TRACE")]
		public static void DetailedPrintInfo(string caption, string details)
		{
			DetailedPrint(TraceMessageCategory.Info, caption, details);
		}

		[Conditional("TRACE")]
		public static void DetailedPrintInfo(string caption, string detailsFmt, params object[] args)
		{
			DetailedPrint(TraceMessageCategory.Info, caption, detailsFmt, args);
		}

		[Conditional("TRACE")]
		public static void DetailedPrintWarning(string caption, string details)
		{
			DetailedPrint(TraceMessageCategory.Warning, caption, details);
		}

		[Conditional("TRACE")]
		public static void DetailedPrintWarning(string caption, string detailsFmt, params object[] args)
		{
			DetailedPrint(TraceMessageCategory.Warning, caption, detailsFmt, args);
		}

		[Conditional("TRACE")]
		public static void DetailedPrintError(string caption, string details)
		{
			DetailedPrint(TraceMessageCategory.Error, caption, details);
		}

		[Conditional("TRACE")]
		public static void DetailedPrintError(string caption, string detailsFmt, params object[] args)
		{
			DetailedPrint(TraceMessageCategory.Error, caption, detailsFmt, args);
		}

		/// <summary>
		/// Exception.ToString includes the type, message, stack trace and inner exceptions. A null
		/// e throws only when the lambda is invoked.
		/// </summary>
		[Conditional("TRACE")]
		public static void DetailedPrintError(TraceMessageCategory messageCategory, string caption, Exception e)
		{
			Assembly.GetCallingAssembly().DetailedPrint(messageCategory, _ => caption, _ => "Exception: " + e.ToString());
		}
	}
	#endregion
}
