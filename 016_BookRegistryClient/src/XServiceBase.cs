/*
 * Base for client services. It turns a service base name and the calling method's name into a
 * request URI and hands the call to ServiceInvocation. It also offers helpers that set operation
 * text on the current App and set or clear a bearer header on the shared HTTP client. The Invoke
 * overloads use the caller's member name by default; the InvokeAction overloads take the name
 * explicitly and, unless told otherwise, append "Action" to it.
 */
using CommonHelpers.WASM;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace BookRegistry.Client
{
    public abstract class XServiceBase
    {
        public static readonly Guid Status_SessionExpired = GeneralApiResponse.Status_SessionExpired;
        /// <summary>
        /// alterActionName is false here, so the URI uses the method name unchanged.
        /// </summary>
        protected Task<ServiceInvocationResult<R>> ESC_Invoke_A<R>(object argumentsObj, [HRequired][CallerMemberName] string methodName = null!)
            where R : GeneralApiResponse => ESC_Invoke_A<R>(false, argumentsObj, methodName);
        protected async Task<ServiceInvocationResult<R>> ESC_Invoke_A<R>(bool alterActionName, object argumentsObj, [HRequired][CallerMemberName] string methodName = null!)
            where R : GeneralApiResponse
        {
            // For example, base name HomeService and method ESC_AddBook_A give
            // HomeService/ESC_AddBook_A, or HomeService/ESC_AddBook_AAction when alterActionName
            // is true.
            string requestUri = AddressOf(alterActionName, methodName);
            if (Utilities.IsNullOrEmpty(requestUri))
                throw new InvalidOperationException(ErrorMessages.UsageError_EmptyRequestUri);
            return await ServiceInvocation.ESC_Invoke_A<R>(requestUri, argumentsObj);
        }
        /// <summary>
        /// Passes a null argument object, so the request has no body and no token headers.
        /// </summary>
        protected Task<ServiceInvocationResult<R>> ESC_InvokeAction_A<R>(string methodName)
            where R : GeneralApiResponse => ESC_InvokeAction_A<R>(true, methodName: methodName, argumentsObj: null!);
        protected Task<ServiceInvocationResult<R>> ESC_InvokeAction_A<R>(bool alterActionName, string methodName)
            where R : GeneralApiResponse => ESC_InvokeAction_A<R>(alterActionName, methodName, argumentsObj: null!);
        protected Task<ServiceInvocationResult<R>> ESC_InvokeAction_A<R>(string methodName, [HOptional] object argumentsObj)
            where R : GeneralApiResponse => ESC_InvokeAction_A<R>(/* alterActionName */ true, methodName, argumentsObj);
        protected Task<ServiceInvocationResult<R>> ESC_InvokeAction_A<R>(bool alterActionName, string methodName, [HOptional] object argumentsObj)
            where R : GeneralApiResponse
        {
            return ESC_Invoke_A<R>(alterActionName, argumentsObj, methodName);
        }
        protected static HttpClient HTTP => WasmProgram.Http;
        /// <summary>
        /// Set by each derived constructor; a null, empty or whitespace value throws, so a blank
        /// name is never stored.
        /// </summary>
        public string ServiceBaseName
        {
            get => serviceBaseName;
            protected set
            {
                if (Utilities.IsEmptyTrimmed(value))
                    throw new InvalidOperationException("Service base name not specified.");
                serviceBaseName = value;
            }
        }
        private string? serviceBaseName = null;
        protected string AddressOf([HRequired] string methodName) => ServiceBaseName + "/" + methodName;
        protected string AddressOf(bool alterActionName, [HRequired] string methodName) => AddressOf(alterActionName ? $"{methodName}Action" : (/* else */ methodName));
        /// <summary>
        /// Operation text is shown through App.Current; overloads without an allowCancellation
        /// argument pass false.
        /// </summary>
        protected void SetOperationText(string operationText) => App.Current.SetOperationText(operationText, allowCancellation: false);
        protected void SetOperationText(string operationTextFmt, params object[] parameters) => SetOperationText(string.Format(operationTextFmt, args: parameters));
        /// <summary>
        /// Builds the text from the base name and the calling method, for example service:
        /// [HomeService] method: [ESC_AddBook_A].
        /// </summary>
        protected void SetOperationTextAuto([HRequired][CallerMemberName] string methodName = null!)
            => App.Current.SetOperationText($"service: [{ServiceBaseName}] method: [{methodName}]", allowCancellation: false);
        protected void SetOperationText(bool allowCancellation, string operationText)
            => App.Current.SetOperationText(operationText, allowCancellation: allowCancellation);
        protected void SetOperationText(bool allowCancellation, string operationTextFmt, params object[] parameters)
            => SetOperationText(allowCancellation, string.Format(operationTextFmt, args: parameters));
        protected void SetOperationTextAuto(bool allowCancellation, [HRequired][CallerMemberName] string methodName = null!)
            => App.Current.SetOperationText($"service: [{ServiceBaseName}] method: [{methodName}]", allowCancellation: allowCancellation);
        /// <summary>
        /// Sets the default Authorization header of the shared client to a Bearer value holding the
        /// token, where it stays until ResetAuthorizationHeader clears it.
        /// </summary>
        protected void AssignAuthorizationHeader(GeneratedToken_Info token)
            => HTTP.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.Value);
        protected void ResetAuthorizationHeader() => HTTP.DefaultRequestHeaders.Authorization = null;
    }
}
