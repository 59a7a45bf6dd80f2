using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using CommonHelpers.WASM;

namespace BookRegistry.Client
{
  /// <summary>
  /// Maintains service invocation results in generalized and generalized-simple forms, presence check of error,
  /// post Json-deserialization response data verification and verification of presence of response
  /// and exceptions, verifies consistence of response and exceptions.
  /// </summary>
  public class ServiceInvocationResult<TResponse> where TResponse : GeneralApiResponse
  {
    /// <summary>
    /// Service invocation result (null if invocation has failed with exception).
    /// </summary>
    public TResponse Response { get; }
    /// <summary>
    /// Error info (null if invocation has completed with response).
    /// </summary>
    public Exception Exception { get; }
    /// <summary>
    /// Short version of error message ("Exception.GetErrorMessage" for "Exception != null" and "GeneralApiResponse.Message"
    /// for "Exception == null && Response.HasError == true" and null if invocation result has not error).
    /// </summary>
    public string ErrorMessage { get; }


    /// <summary>
    /// "true" if invocation result has maintained with response value.
    /// </summary>
    public bool HasResponse => Response != null;
    /// <summary>
    /// "true" if invocation result has error message.
    /// </summary>
    public bool HasError => ErrorMessage != null;
    /// <summary>
    /// "true" if invocation result has no error.
    /// </summary>
    public bool Success => !HasError;
    /// <summary>
    /// Service status received from server in "Response" or null.
    /// </summary>
    public Guid? Status => Response?.Status;
    /// <summary>
    /// Special category received from server in "Response" or null.
    /// </summary>
    public string SpecialCategory => Response?.SpecialCategory;
    /// <summary>
    /// Response, verifies presence.
    /// </summary>
    public TResponse ResponseNN => DoVerifyHasResponse();
    /// <summary>
    /// Exception, verifies presence.
    /// </summary>
    public Exception ExceptionNN => DoVerifyHasException();
    /// <summary>
    /// Error message.
    /// </summary>
    public string ErrorMessageNN => ErrorMessage ?? throw new InvalidOperationException($"\"ErrorMessage\"-property is null (\"{nameof(ServiceInvocationResult<TResponse>)}\").");


    /// <summary>
    /// Sets response value and error message received from the response if received response has error message.
    /// </summary>
    public ServiceInvocationResult(TResponse response) : this(response, null) { }
    /// <summary>
    /// Sets exception and error message received from the exception.
    /// </summary>
    public ServiceInvocationResult(Exception exception) : this(null, exception) { }
    /// <summary>
    /// Sets response value and error message received from the response or received exception.
    /// Exactly one of the arguments must be not null.
    /// </summary>
    public ServiceInvocationResult(TResponse response, Exception exception)
    {
      // Throws ArgumentException unless exactly one of response and exception is given; its return
      // value is ignored here.
      HasRequestError(response, exception);
      Response = response;
      Exception = exception;
      // An exception takes precedence; ErrorMessage is then never null, so HasError is true.
      if (exception != null)
        ErrorMessage = HException.GetErrorMessage(exception);
      else
      {
        // After HasRequestError a null exception means response is not null.
        response = NotNullInterpreter.NN(response);
        // A response without error leaves ErrorMessage null, which makes Success true.
        if (response.HasError)
          ErrorMessage = response.Message;
      }
    }


    /// <summary>
    /// Verifies that received result has response.
    /// </summary>
    public void VerifyHasResponse() => DoVerifyHasResponse();
    /// <summary>
    /// Verifies that received result has exception.
    /// </summary>
    public void VerifyHasException() => DoVerifyHasException();
    /// <summary>
    /// Returns "invocationResult" converted to base result type.
    /// </summary>
    public static implicit operator ServiceInvocationResult<GeneralApiResponse>(ServiceInvocationResult<TResponse> invocationResult) => new ServiceInvocationResult<GeneralApiResponse>(invocationResult.Response, invocationResult.Exception);
    /// <summary>
    /// Returns "invocationResult" converted to simple result type.
    /// </summary>
    public static implicit operator SimpleSIR(ServiceInvocationResult<TResponse> invocationResult) => new SimpleSIR(invocationResult.Response, invocationResult.Exception);


    /// <summary>
    /// Convenience method for checking response / exception arguments consistency.
    /// </summary>
    public static bool HasRequestError([HRelOpt] GeneralApiResponse response, [HRelOpt] Exception error)
    {
      // Both null or both set is a caller error, not a request error, and throws.
      if (response == null && error == null)
        throw new ArgumentException($"Both arguments for \"{nameof(ServiceInvocationResult<TResponse>)}.{nameof(HasRequestError)}\" are null.");
      else if (response != null && error != null)
        throw new ArgumentException($"Both arguments for \"{nameof(ServiceInvocationResult<TResponse>)}.{nameof(HasRequestError)}\" are not null.");
      // A lone exception always counts as an error; a lone response counts only when it has one.
      return error == null && response != null ? response.HasError : true;
    }


    /// <summary>
    /// Throws InvalidOperationException when the invocation failed with an exception.
    /// </summary>
    TResponse DoVerifyHasResponse() => Response ?? throw new InvalidOperationException($"\"Response\"-property is null (\"{nameof(ServiceInvocationResult<TResponse>)}\").");
    /// <summary>
    /// Throws InvalidOperationException when the invocation completed with a response.
    /// </summary>
    Exception DoVerifyHasException() => Exception ?? throw new InvalidOperationException($"\"Exception\"-property is null (\"{nameof(ServiceInvocationResult<TResponse>)}\").");
  }


  /// <summary>
  /// Represents service invocation result in object of generalized, verify consistence and delegate invocation for response result values
  /// received from server on base of the "GeneralApiResponse" class without additional features.
  /// </summary>
  public class SimpleSIR : ServiceInvocationResult<GeneralApiResponse>
  {
    /// <summary>
    /// Sets response value and error message received from the response if received response has error message.
    /// </summary>
    public SimpleSIR(GeneralApiResponse response) : base(response) { }
    /// <summary>
    /// Sets exception and error message received from the exception.
    /// </summary>
    public SimpleSIR(Exception exception) : base(exception) { }
    /// <summary>
    /// Sets response value and error message received from the response or received exception.
    /// </summary>
    public SimpleSIR(GeneralApiResponse response, Exception exception) : base(response, exception) { }
    /// <summary>
    /// Copy constructor.
    /// </summary>
    public SimpleSIR(ServiceInvocationResult<GeneralApiResponse> simpleResult) : base(simpleResult.Response, simpleResult.Exception) { }
  }
}
