/*
 * Wraps controller action bodies for the JSON API: each wrapper first applies the request's query
 * arguments to the per-request context and culture, then hands the body to a base-class runner
 * (DoAuto, DoDynamic, DoExplicit or their _A async forms) together with a callback that builds a
 * server-error response from a message. Every shape comes in two forms: one takes the action name
 * from CallerMemberName as its last parameter, the other takes an explicit name first. Non-generic
 * wrappers build errors with GeneralApiResponse.CreateServerError, and generic ones use
 * GeneralApiResponse<TItem>.CreateServerError, so an error payload has the same item type as a
 * successful one. Language and culture are always set before the runner or the body is invoked.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

using Microsoft.AspNetCore.Mvc;

using CommonHelpers;
using MyFlat.DB;

namespace MyFlat
{
    /// <summary>Контроллер для возврата API-результатов (записи БД) в формате данных JSON.</summary>
    [ApiController]
    public class GeneralApiResponseController : XControllerBase
    {
        /// <summary>
        /// args may be null, as ApiController passes for requests without a language argument;
        /// ApplyQueryArgsToContext then falls back to the default culture.
        /// </summary>
        [HAsyncStatic]
        protected object Do(ApiArgumentsBase args, Func<GeneralApiResponse> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            return DoAuto(CreateErrorResponseCallback, body, methodNameOrSignature);
        }
        /// <summary>
        /// The body returns object, so it can yield either a GeneralApiResponse or another action
        /// result; ApiController uses this to return Unauthorized() from the same lambda.
        /// </summary>
        [HAsyncStatic]
        protected object DoDynamic(ApiArgumentsBase args, Func<object> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            return DoDynamic(CreateErrorResponseCallback, body, methodNameOrSignature);
        }
        /// <summary>
        /// Keeps the typed ActionResult&lt;GeneralApiResponse&gt; signature, so the body must
        /// return that type or something convertible to it.
        /// </summary>
        [HAsyncStatic]
        protected ActionResult<GeneralApiResponse> DoExplicit(ApiArgumentsBase args, Func<ActionResult<GeneralApiResponse>> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            return DoExplicit(CreateErrorResponseCallback, body, methodNameOrSignature);
        }

        /// <summary>
        /// Name-first overloads have no CallerMemberName default; the caller supplies the label
        /// that the runner receives instead of the member name.
        /// </summary>
        [HAsyncStatic]
        protected object Do(string methodNameOrSignature, ApiArgumentsBase args, Func<GeneralApiResponse> body)
        {   ApplyQueryArgsToContext(args);
            return DoAuto(methodNameOrSignature, CreateErrorResponseCallback, body);
        }
        [HAsyncStatic]
        protected object DoDynamic(string methodNameOrSignature, ApiArgumentsBase args, Func<object> body)
        {   ApplyQueryArgsToContext(args);
            return DoDynamic(methodNameOrSignature, CreateErrorResponseCallback, body);
        }
        [HAsyncStatic]
        protected ActionResult<GeneralApiResponse> DoExplicit(string methodNameOrSignature, ApiArgumentsBase args, Func<ActionResult<GeneralApiResponse>> body)
        {   ApplyQueryArgsToContext(args);
            return DoExplicit(methodNameOrSignature, CreateErrorResponseCallback, body);
        }

        /// <summary>
        /// Arguments are applied synchronously, before the runner starts the async body, so the
        /// context is already set when the body's first part runs.
        /// </summary>
        [HAsyncStatic]
        protected Task<object> Do_A(ApiArgumentsBase args, Func<Task<GeneralApiResponse>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            return DoAuto_A(CreateErrorResponseCallback, bodyA, methodNameOrSignature);
        }
        [HAsyncStatic]
        protected Task<object> DoDynamic_A(ApiArgumentsBase args, Func<Task<object>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            return DoDynamic_A(CreateErrorResponseCallback, bodyA, methodNameOrSignature);
        }
        [HAsyncStatic]
        protected Task<ActionResult<GeneralApiResponse>> DoExplicit_A(ApiArgumentsBase args, Func<Task<ActionResult<GeneralApiResponse>>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            return DoExplicit_A(CreateErrorResponseCallback, bodyA, methodNameOrSignature);
        }   
        
        [HAsyncStatic]
        protected Task<object> Do_A(string methodNameOrSignature, ApiArgumentsBase args, Func<Task<GeneralApiResponse>> bodyA)
        {   ApplyQueryArgsToContext(args);
            return DoAuto_A(methodNameOrSignature, CreateErrorResponseCallback, bodyA);
        }
        [HAsyncStatic]
        protected Task<object> DoDynamic_A(string methodNameOrSignature, ApiArgumentsBase args, Func<Task<object>> bodyA)
        {   ApplyQueryArgsToContext(args);
            return DoDynamic_A(methodNameOrSignature, CreateErrorResponseCallback, bodyA);
        }
        [HAsyncStatic]
        protected Task<ActionResult<GeneralApiResponse>> DoExplicit_A(string methodNameOrSignature, ApiArgumentsBase args, Func<Task<ActionResult<GeneralApiResponse>>> bodyA)
        {   ApplyQueryArgsToContext(args);
            return DoExplicit_A(methodNameOrSignature, CreateErrorResponseCallback, bodyA);
        }


        /// <summary>
        /// Example: query_Language "en" gives QueryContext.Language "en" and
        /// LocaleHlp.UseLanguage("en"); null args or a null language give Language null and
        /// LocaleHlp.UpdateCulture(). A new QueryContext is assigned on every call, including when
        /// the language is null.
        /// </summary>
        [HAsyncStatic]
        [HThreadStatic]
        public static void ApplyQueryArgsToContext(ApiArgumentsBase queryArgs)
        {   string language = queryArgs?.query_Language;
            QueryContext.Assign(new QueryContext { Language = language });

            // The query language overrides the culture that the constructor or earlier code set.
            if (language != null) LocaleHlp.UseLanguage(language); //as HTTP-response language emulation
            else LocaleHlp.UpdateCulture();
        }

        /// <summary>
        /// A property that returns the method group, so each read yields a fresh delegate bound to
        /// the non-generic error factory.
        /// </summary>
        static Func<string, GeneralApiResponse> CreateErrorResponseCallback
            => GeneralApiResponse.CreateServerError;

        //=== GENERIC ===

        [HAsyncStatic]
        protected object Do<TItem>(ApiArgumentsBase args, Func<GeneralApiResponse<TItem>> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            // Same flow as the non-generic Do, but a failure produces a GeneralApiResponse<TItem>
            // rather than the untyped response.
            return DoAuto(CreateErrorResponseWithItemsCallback<TItem>(), body, methodNameOrSignature);
        }
        [HAsyncStatic]
        protected object DoDynamic<TItem>(ApiArgumentsBase args, Func<object> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            // Only the error callback depends on TItem here; the body still returns object, as in
            // the non-generic DoDynamic.
            return DoDynamic(CreateErrorResponseWithItemsCallback<TItem>(), body, methodNameOrSignature);
        }
        [HAsyncStatic]
        protected ActionResult<GeneralApiResponse<TItem>> DoExplicit<TItem>(ApiArgumentsBase args, Func<ActionResult<GeneralApiResponse<TItem>>> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            return DoExplicit(CreateErrorResponseWithItemsCallback<TItem>(), body, methodNameOrSignature);
        }

        [HAsyncStatic]
        protected object Do<TItem>(string methodNameOrSignature, ApiArgumentsBase args, Func<GeneralApiResponse<TItem>> body)
        {   ApplyQueryArgsToContext(args);
            return DoAuto(methodNameOrSignature, CreateErrorResponseWithItemsCallback<TItem>(), body);
        }
        [HAsyncStatic]
        protected object DoDynamic<TItem>(string methodNameOrSignature, ApiArgumentsBase args, Func<object> body)
        {   ApplyQueryArgsToContext(args);
            return DoDynamic(methodNameOrSignature, CreateErrorResponseWithItemsCallback<TItem>(), body);
        }
        [HAsyncStatic]
        protected ActionResult<GeneralApiResponse<TItem>> DoExplicit<TItem>(string methodNameOrSignature, ApiArgumentsBase args, Func<ActionResult<GeneralApiResponse<TItem>>> body)
        {   ApplyQueryArgsToContext(args);
            return DoExplicit(methodNameOrSignature, CreateErrorResponseWithItemsCallback<TItem>(), body);
        }   
        
        /// <summary>
        /// A method rather than a property because C# properties cannot take type parameters; each
        /// call binds the factory of the closed GeneralApiResponse&lt;TItem&gt;.
        /// </summary>
        static Func<string, GeneralApiResponse<TItem>> CreateErrorResponseWithItemsCallback<TItem>()
            => GeneralApiResponse<TItem>.CreateServerError;


        /// <summary>
        /// Async generic form: arguments are applied first, then the task from DoAuto_A is returned
        /// without awaiting it here.
        /// </summary>
        [HAsyncStatic]
        protected Task<object> Do_A<TItem>(ApiArgumentsBase args, Func<Task<GeneralApiResponse<TItem>>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            return DoAuto_A(CreateErrorResponseWithItemsCallback<TItem>(), bodyA, methodNameOrSignature);
        }
        [HAsyncStatic]
        protected Task<object> DoDynamic_A<TItem>(ApiArgumentsBase args, Func<Task<object>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            return DoDynamic_A(CreateErrorResponseWithItemsCallback<TItem>(), bodyA, methodNameOrSignature);
        }
        [HAsyncStatic]
        protected Task<ActionResult<GeneralApiResponse<TItem>>> DoExplicit_A<TItem>(ApiArgumentsBase args, Func<Task<ActionResult<GeneralApiResponse<TItem>>>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
        {   ApplyQueryArgsToContext(args);
            return DoExplicit_A(CreateErrorResponseWithItemsCallback<TItem>(), bodyA, methodNameOrSignature);
        }   
        
        /// <summary>
        /// Explicit-name async generic form, for callers whose label differs from the member name.
        /// </summary>
        [HAsyncStatic]
        protected Task<object> Do_A<TItem>(string methodNameOrSignature, ApiArgumentsBase args, Func<Task<GeneralApiResponse<TItem>>> bodyA)
        {   ApplyQueryArgsToContext(args);
            return DoAuto_A(methodNameOrSignature, CreateErrorResponseWithItemsCallback<TItem>(), bodyA);
        }
        [HAsyncStatic]
        protected Task<object> DoDynamic_A<TItem>(string methodNameOrSignature, ApiArgumentsBase args, Func<Task<object>> bodyA)
        {   ApplyQueryArgsToContext(args);
            return DoDynamic_A(methodNameOrSignature, CreateErrorResponseWithItemsCallback<TItem>(), bodyA);
        }
        [HAsyncStatic]
        protected Task<ActionResult<GeneralApiResponse<TItem>>> DoExplicit_A<TItem>(string methodNameOrSignature, ApiArgumentsBase args, Func<Task<ActionResult<GeneralApiResponse<TItem>>>> bodyA)
        {   ApplyQueryArgsToContext(args);
            return DoExplicit_A(methodNameOrSignature, CreateErrorResponseWithItemsCallback<TItem>(), bodyA);
        }

    }   //end class
}
