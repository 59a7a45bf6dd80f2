/*
 * Performs one service call as an HTTP POST with a JSON body and turns every outcome into a
 * ServiceInvocationResult instead of throwing. Token headers are taken from privileged request
 * objects, stamped with a request time and URL-encoded. The response must have a success status
 * and an application/json content type before it is read and deserialized. ServiceInvocationResult
 * carries either the deserialized response or the exception that stopped the call. It also has
 * helpers that read the status, build error text and convert to the general or simple result
 * forms.
 */
using CommonHelpers.WASM;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace BookRegistry.Client
{
    public static class ServiceInvocation
    {
        public static async Task<ServiceInvocationResult<R>> ESC_Invoke_A<R>(string requestUri, [HOptional] object argumentsObj)
            where R : GeneralApiResponse
        {
            // The settings below apply only when the host returns its concrete
            // WasmHttpRequestInfo; any other implementation is sent as created.
            IWasmHttpRequestInfo requestInfo = WasmProgram.CreateHttpRequestInfo(requestUri);
            if (requestInfo is WasmHttpRequestInfo _requestInfo)
            {
                _requestInfo.IsRead = true;
                _requestInfo.Method = "POST";
                // Starts with no headers; they are created only for a request object that carries
                // a token.
                _requestInfo.Headers = null!;
                if (argumentsObj is not null)
                {
                    bool initHeaders = false;

                    // Privileged1 is checked first and needs only an access token. Privileged2
                    // needs both the access and refresh tokens, so if either is missing no auth
                    // headers are sent.
                    if (argumentsObj is GeneralApiRequest_Previleged1 _pRequest1 && _pRequest1.AccessToken is not null)
                    {
                        initHeaders = true;
                        _requestInfo.Headers = new Dictionary<string, string>()
                        {
                            ["Authorization"] = _pRequest1.AccessToken.AsDType_JWTtokenValue()
                        };
                    }
                    else if (argumentsObj is GeneralApiRequest_Previleged2 _pRequest2 &&
                        _pRequest2.AccessToken is not null && _pRequest2.RefreshToken is not null)
                    {
                        initHeaders = true;
                        _requestInfo.Headers = new Dictionary<string, string>()
                        {
                            ["Authorization"] = _pRequest2.AccessToken.AsDType_JWTtokenValue(),
                            ["Auth-Refresh"] = _pRequest2.RefreshToken.AsDType_JWTtokenValue()
                        };
                    }

                    // The timestamp is added only together with token headers, so an unprivileged
                    // request carries no headers at all.
                    if (initHeaders)
                    {
                        if (_requestInfo.Headers is null)
                            _requestInfo.Headers = new Dictionary<string, string>();
                        _requestInfo.Headers["Request-Received"] = DateTime.Now.ToString();
                    }
                }
                // Header values are URL-encoded; the key names are copied first so the dictionary
                // is not modified while it is being enumerated.
                if (_requestInfo.Headers is not null)
                {
                    string[] headerNames = (new List<string>(
                        from header in _requestInfo.Headers select header.Key)).ToArray();
                    // If UrlEncode throws, Uri.EscapeDataString is used for that value instead.
                    foreach (string headerName in headerNames)
                        try { _requestInfo.Headers[headerName] = WebUtility.UrlEncode(_requestInfo.Headers[headerName]); }
                        catch { _requestInfo.Headers[headerName] = Uri.EscapeDataString(_requestInfo.Headers[headerName]); }
                }
                // A null argument object sends no body.
                if (argumentsObj is not null)
                    _requestInfo.Content = JsonConvert.SerializeObject(argumentsObj);
            }
            HttpResponseMessage? message = null;
            // Transport failures become an error result rather than an exception.
            try { message = await WasmProgram.Http.SendAsync(requestInfo); }
            catch (Exception error1) { return new ServiceInvocationResult<R>(error1); }
            // The checks run in order: missing message, non-success status code (the text shows
            // the code and reason phrase), missing content type, then any media type other than
            // application/json. The first failing check decides the error.
            if (message is null)
                return new ServiceInvocationResult<R>(new InvalidOperationException("Null response message from http request."));
            else if (!message.IsSuccessStatusCode)
                return new ServiceInvocationResult<R>(new InvalidOperationException($"Status code:[{message.StatusCode}] [{message.ReasonPhrase}]."));
            else if (string.IsNullOrWhiteSpace(message.Content.Headers.ContentType?.MediaType))
                return new ServiceInvocationResult<R>(new InvalidOperationException($"Empty response content-type."));
            else if (message.Content.Headers.ContentType!.MediaType != "application/json")
                return new ServiceInvocationResult<R>(new InvalidOperationException($"Non JSON response content type: [{message.Content.Headers.ContentType.MediaType}]."));
            string contentAsString;
            try { contentAsString = await message.Content.ReadAsStringAsync(); }
            catch (Exception error1) { return new ServiceInvocationResult<R>(error1); }
            R response;
            // JSON text "null" deserializes to null, which yields a result with neither a response
            // nor an exception.
            try { response = JsonConvert.DeserializeObject<R>(contentAsString); }
            catch (Exception error1) { return new ServiceInvocationResult<R>(error1); }
            return new ServiceInvocationResult<R>(response);
        }
        /// <summary>
        /// Overload for calls without arguments: no headers and no body are sent.
        /// </summary>
        public static Task<ServiceInvocationResult<R>> ESC_Invoke_A<R>(string requestUri)
            where R : GeneralApiResponse => ESC_Invoke_A<R>(requestUri, argumentsObj: null!);
    }
    /// <summary>
    /// Each constructor sets only one of Response and Exception.
    /// </summary>
    public class ServiceInvocationResult<TResponse>
        where TResponse : GeneralApiResponse
    {
        public TResponse? Response { get; }
        public Exception? Exception { get; }
        public string? ErrorMessage => Exception is null ? null : "Invocation error:" + Exception.Message;
        public bool HasResponse => Response is not null;
        public bool HasError => Exception is not null;
        public bool Success => Response is not null && Exception is null;
        /// <summary>
        /// The response's status is formatted as text and converted to a nullable Guid; it is null
        /// when there is no response or the response has no status.
        /// </summary>
        public Guid? Status => Response is null || Response.Status is null ? null : $"{Response.Status}".As<Guid?>();
        /// <summary>
        /// Returns "Invocation Error" when an exception was captured and "Status: ..." for a
        /// response whose status is not Status_Success. Otherwise it returns null, including when
        /// neither a response nor an exception is present.
        /// </summary>
        public string? SpecialCategory
        {
            get
            {
                if (Exception is not null)
                    return "Invocation Error";
                if (Response != null && Response.Status != GeneralApiResponse.Status_Success)
                    return $"Status: {Status}";
                else return null;
            }
        }
        public TResponse ResponseNN => Response!.NN();
        public Exception ExceptionNN => Exception!.NN();
        public string ErrorMessageNN => ErrorMessage!.NN();
        public void VerifyHasResponse()
        {
            if (Response is null)
                throw new InvalidOperationException($"Request has no response.");
        }
        public void VerifyHasException()
        {
            if (Exception is null)
                throw new InvalidOperationException($"Request has no exception.");
        }
        internal ServiceInvocationResult(TResponse response) => this.Response = response;
        internal ServiceInvocationResult(Exception exception) => this.Exception = exception;
        /// <summary>
        /// Re-wraps the result into the general result type, keeping the response when present and
        /// otherwise the exception.
        /// </summary>
        public static implicit operator ServiceInvocationResult<GeneralApiResponse>(ServiceInvocationResult<TResponse> invocationResult)
        {
            invocationResult.NN();
            if (invocationResult.Response is not null)
                return new ServiceInvocationResult<GeneralApiResponse>(invocationResult.Response);
            else return new ServiceInvocationResult<GeneralApiResponse>(invocationResult.Exception!);
        }
        public static implicit operator SimpleSIR(ServiceInvocationResult<TResponse> invocationResult)
            => ((ServiceInvocationResult<GeneralApiResponse>)invocationResult).ToSimpleSIR();
        /// <summary>
        /// True when no response arrived, an error was captured, or the response's HasErrorMessage
        /// is anything other than false.
        /// </summary>
        public static bool HasRequestError([HRelOpt] GeneralApiResponse response, [HRelOpt] Exception error) => response is null || error is not null || false != response.HasErrorMessage;
    }
}
