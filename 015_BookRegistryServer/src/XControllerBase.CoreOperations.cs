/*
 * Controller base that wraps action bodies so their exceptions become error responses instead of
 * propagating. Attempt and Attempt_A run a body and hand back its exception, and its value where
 * there is one, instead of throwing. The wrappers build on this. DoAuto returns a typed result or
 * a typed error response; DoDynamic returns an object or an anonymous internal_error object;
 * DoExplicit returns an ActionResult or plain-text Content. Each comes in sync and async forms,
 * and each has a name-first overload that forwards to the one whose name defaults through
 * CallerMemberName. All error text comes from MSG.ServerError(exception).
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using CommonHelpers;
using Lang = BookRegistry.Server.Resources.Resource_ru_RU;

namespace BookRegistry.Server
{
public abstract class XControllerBase : ControllerBase
	{
		protected const string General_Role = "General";
		protected const string Admin_Role   = "Administrator";

		/// <summary>
		/// Every controller reads the same console object from Program.
		/// </summary>
		protected static HConsole CON   =>   Program.CON;

		[HAsyncStatic]
		[HThreadStatic]
		protected virtual void OnPrepareContext()
			{
			}

		[HAsyncStatic]
		protected static async Task<Exception> Attempt_A (Func<Task> bodyA)
			{
			Exception ex;

			try
				{
				await bodyA();
				ex = null;
				}
			catch (Exception e)
				{
				ex = e;
				}

			return ex;
			}

		[HAsyncStatic]
		[HOptionalResult]
		protected static async Task<(T value,Exception ex)> Attempt_A <T> (Func<Task<T>> bodyA)
			where T: class
			{
			Exception ex;
			T         value;

			try
				{
				value = await bodyA();
				ex    = null;
				}
			catch (Exception e)
				{
				ex    = e;
				value = default(T);
				}

			return (value,ex);
			}

		[HAsyncStatic]
		protected Task<object> DoAuto_A <T>
					(string methodNameOrSignature,Func<string,T> errorResponseCreator,
					 Func<Task<T>> bodyA)
			where T: class
			=> DoAuto_A(errorResponseCreator,bodyA,methodNameOrSignature);

		/// <summary>
		/// Awaits the body and, if it threw, returns whatever errorResponseCreator builds from the
		/// plain error message (MSG.ServerError), without the stack trace.
		/// </summary>
		[HAsyncStatic]
		protected async Task<object> DoAuto_A <T>
					(Func<string,T> errorResponseCreator,Func<Task<T>> bodyA,
					 [CallerMemberName][HRequired] string methodNameOrSignature=null)
			where T: class
			{
			(T result,Exception ex) = await Attempt_A(bodyA);

			if (ex is not null)
				{
				// The creator receives only the message text; for example,
				// GeneralApiResponse<TItem>.CreateServerError fits this Func<string,T> shape.
				return errorResponseCreator(MSG.ServerError(ex));
				}

			return result;
			}

		[HAsyncStatic]
		protected Task<object> DoDynamic_A
					(string methodNameOrSignature,Func<Task<object>> bodyA)
			=> DoDynamic_A(bodyA,methodNameOrSignature);

		/// <summary>
		/// Untyped wrapper: a failure becomes an anonymous object with status "internal_error" and
		/// the plain error message (MSG.ServerError) as message.
		/// </summary>
		[HAsyncStatic]
		protected async Task<object> DoDynamic_A
					(Func<Task<object>> bodyA,
					 [CallerMemberName][HRequired] string methodNameOrSignature=null)
			{
			Exception ex;
			object    result;
			// The hook runs outside the try, so an exception thrown by OnPrepareContext itself
			// propagates to the caller.
			OnPrepareContext();

			try
				{
				result = await bodyA();
				ex = null;
				}
			catch (Exception e)
				{
				ex = e;
				result = null;
				}

			if (ex is not null)
				{
				// The anonymous object replaces whatever shape the body would have returned,
				// serializing as status and message fields.
				return new{
						status = "internal_error",
						message = MSG.ServerError(ex)
						};
				}

			return  result;
			}

		[HAsyncStatic]
		protected Task<object> DoDynamic_A <T>
					(string methodNameOrSignature,Func<string,T> errorResponseCreator,
					 Func<Task<object>> bodyA)
			where T: class
			=> DoDynamic_A(errorResponseCreator,bodyA,methodNameOrSignature);

		/// <summary>
		/// When the body threw, the error response is built from the caught exception.
		/// </summary>
		[HAsyncStatic]
		protected async Task<object> DoDynamic_A <T>
					(Func<string,T> errorResponseCreator,Func<Task<object>> bodyA,
					 [CallerMemberName][HRequired] string methodNameOrSignature=null)
			where T: class
			{
			(object result,Exception fault) = await Attempt_A(bodyA);
			// A null fault means success, even when the body returned null.
			return fault is null ? result : errorResponseCreator(MSG.ServerError(fault));
			}

		[HAsyncStatic]
		protected Task<ActionResult> DoExplicit_A
					(string methodNameOrSignature,Func<Task<ActionResult>> bodyA)
			=> DoExplicit_A(bodyA,methodNameOrSignature);

		/// <summary>
		/// Failure is returned as a plain-text Content result holding the plain error message, not
		/// as a JSON response object.
		/// </summary>
		[HAsyncStatic]
		protected async Task<ActionResult> DoExplicit_A
					(Func<Task<ActionResult>> bodyA,
					 [CallerMemberName][HRequired] string methodNameOrSignature=null)
			{
			Exception ex;
			ActionResult result;
			OnPrepareContext();

			try
				{
				result = await bodyA();
				ex = null;
				}
			catch (Exception e)
				{
				ex = e;
				result = null;
				}

			if (ex is not null)
				{
				return Content(MSG.ServerError(ex));
				}

			return result;
			}

		[HAsyncStatic]
		protected Task<ActionResult<T>> DoExplicit_A <T>
					(string methodNameOrSignature,Func<string,T> errorResponseCreator,
					 Func<Task<ActionResult<T>>> bodyA)
			where T: class
			=> DoExplicit_A(errorResponseCreator,bodyA,methodNameOrSignature);

		/// <summary>
		/// ActionResult&lt;T&gt; is a class, so it satisfies Attempt_A's constraint. The T built by
		/// errorResponseCreator converts implicitly to ActionResult&lt;T&gt; on return.
		/// </summary>
		[HAsyncStatic]
		protected async Task<ActionResult<T>> DoExplicit_A <T>
					(Func<string,T> errorResponseCreator,Func<Task<ActionResult<T>>> bodyA,
					 [CallerMemberName][HRequired] string methodNameOrSignature=null)
			where T: class
			{
			(ActionResult<T> result,Exception ex) = await Attempt_A(bodyA);

			if (ex is not null)
				{
				return errorResponseCreator(MSG.ServerError(ex));
				}

			return result;
			}

		/// <summary>
		/// Synchronous counterpart of Attempt_A: returns null on success or the caught exception.
		/// </summary>
		[HAsyncStatic]
		protected static Exception Attempt (Action body)
			{
			try
				{
				body();
				return null;
				}
			catch (Exception e)
				{
				return e;
				}
			}

		[HAsyncStatic]
		[HOptionalResult]
		protected static (T value,Exception ex) Attempt <T> (Func<T> body)
			where T: class
			{
			try
				{
				return (body(),null);
				}
			catch (Exception e)
				{
				return (default(T),e);
				}
			}

		/// <summary>
		/// Same flow as DoAuto_A without awaiting; OnPrepareContext is not called on this path.
		/// </summary>
		[HAsyncStatic]
		protected object DoAuto <T> (string methodNameOrSignature,Func<string,T> errorResponseCreator,Func<T> body)
			where T: class
			{
			(T result,Exception ex) = Attempt(body);

			if (ex is not null)
				{
				return errorResponseCreator(MSG.ServerError(ex));
				}

			return result;
			}

		[HAsyncStatic]
		protected object DoAuto <T>
					(Func<string,T> errorResponseCreator,Func<T> body,
					 [CallerMemberName][HRequired] string methodNameOrSignature=null)
			where T: class
			=> DoAuto(methodNameOrSignature,errorResponseCreator,body);

		/// <summary>
		/// Unlike the typed sync forms, this calls OnPrepareContext and catches inline instead of
		/// going through Attempt.
		/// </summary>
		[HAsyncStatic]
		protected object DoDynamic (string methodNameOrSignature,Func<object> body)
			{
			Exception ex;
			object    result;
			OnPrepareContext();

			try
				{
				result = body();
				ex = null;
				}
			catch (Exception e)
				{
				ex = e;
				result = null;
				}

			if (ex is not null)
				{
				return new{
						status = "internal_error",
						message = MSG.ServerError(ex)
						};
				}

			return  result;
			}

		[HAsyncStatic]
		protected object DoDynamic
					(Func<object> body,
					 [CallerMemberName][HRequired] string methodNameOrSignature=null)
			=> DoDynamic(methodNameOrSignature,body);

		/// <summary>
		/// Object-returning body with a typed error response; the body's result, including null, is
		/// passed through unchanged on success.
		/// </summary>
		[HAsyncStatic]
		protected object DoDynamic <T>
					(string methodNameOrSignature,Func<string,T> errorResponseCreator,
					 Func<object> body)
			where T: class
			{
			(object result,Exception fault) = Attempt(body);
			return fault is null ? result : errorResponseCreator(MSG.ServerError(fault));
			}

		[HAsyncStatic]
		protected object DoDynamic <T>
					(Func<string,T> errorResponseCreator,
					 Func<object> body,
					 [CallerMemberName][HRequired] string methodNameOrSignature=null)
			where T: class
			=> DoDynamic(methodNameOrSignature,errorResponseCreator,body);

		/// <summary>
		/// Synchronous explicit wrapper; failures become plain-text Content with the plain error
		/// message.
		/// </summary>
		[HAsyncStatic]
		protected ActionResult DoExplicit  (string methodNameOrSignature,Func<ActionResult> body)
			{
			Exception ex;
			ActionResult result;
			OnPrepareContext();

			try
				{
				result = body();
				ex = null;
				}
			catch (Exception e)
				{
				ex = e;
				result = null;
				}

			if (ex is not null)
				{
				return Content(MSG.ServerError(ex));
				}

			return result;
			}

		[HAsyncStatic]
		protected ActionResult DoExplicit
					(Func<ActionResult> body,
					 [CallerMemberName][HRequired] string methodNameOrSignature=null)
			=> DoExplicit(methodNameOrSignature,body);

		/// <summary>
		/// Sync typed explicit wrapper; the T error response converts implicitly to
		/// ActionResult&lt;T&gt;.
		/// </summary>
		[HAsyncStatic]
		protected ActionResult<T> DoExplicit <T>
					(string methodNameOrSignature,Func<string,T> errorResponseCreator,
					 Func<ActionResult<T>> body)
			where T: class
			{
			(ActionResult<T> result,Exception ex) = Attempt(body);

			if (ex is not null)
				{
				return errorResponseCreator(MSG.ServerError(ex));
				}

			return result;
			}

		[HAsyncStatic]
		protected ActionResult<T> DoExplicit <T>
					(Func<string,T> errorResponseCreator,Func<ActionResult<T>> body,
					 [CallerMemberName][HRequired] string methodNameOrSignature=null)
			where T: class
			=> DoExplicit(methodNameOrSignature,errorResponseCreator,body);

		/// <summary>
		/// Nested holder for an action name and a method name or signature, both as read-only
		/// fields.
		/// </summary>
		private class CurrentInfo
			{
			public readonly string ActionName;
			public readonly string MethodNameOrSignature;

			}
		}
	}
