using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using CommonHelpers.WASM;

namespace BookRegistry.Client
{
  /// <summary>
  /// All server calls go through here, so cancellation wiring and ESC handling are done in one
  /// place.
  /// </summary>
  public static class ServiceInvocation
  {
    static HttpClient HTTP => Services.HttpClient;

    /// <summary>
    /// Invokes server function through AJAX/RESTfull layer of communication, returns
    /// service invocation result and assigns it to caller exclusive property.
    /// Throws ESC-exception if exclusive operation has been canceled.
    /// </summary>
    public static Task<ServiceInvocationResult<R>> ESC_Invoke_A<R>(string requestUri) where R : GeneralApiResponse => ESC_Invoke_A<R>(requestUri, null);
    /// <summary>
    /// Invokes server function through AJAX/RESTfull layer of communication, returns
    /// service invocation result and assigns it to caller exclusive property.
    /// Throws ESC-exception if exclusive operation has been canceled.
    /// </summary>
    public static async Task<ServiceInvocationResult<R>> ESC_Invoke_A<R>(string requestUri, [HOptional] object argumentsObj) where R : GeneralApiResponse
    {
      // A separate source per call, so cancelling one request leaves later ones unaffected.
      var cancellation = new CancellationTokenSource();
      // Arguments decide the verb: a non-null object is sent as a JSON POST, null gives a GET.
      var queryTask = argumentsObj != null ? HTTP.PostAsJsonAsync(requestUri, argumentsObj, cancellation.Token) : HTTP.GetAsync(requestUri, cancellation.Token);
      // Registered after the request starts, so cancelling the exclusive operation can abort the
      // request already in flight.
      TELRENEX.UCircuit.SetExclusiveCancellation(cancellation);
      try
      {
        try
        {
          var httpResponse = await queryTask;
          httpResponse.EnsureSuccessStatusCode();
          // Deserialization runs with not-null checks off so partly filled response objects can be
          // built.
          var response = await PropertyNNBase.ReturnIgnoreRefChecking_A(() => httpResponse.Content.ReadAsAsync<R>(cancellation.Token));
          // Serializing back checks that the received object is consistent; a failed response is
          // checked only as its GeneralApiResponse part.
          try { JsonConvert.SerializeObject(response.Success ? response : new GeneralApiResponse(response)); }
          catch (Exception e) { throw OpFailedExceptionCreator.Create("Error of verificational back-pack of received JSON-object:\n{0}", HException.GetErrorMessage(e)); }
          if (response.HasExpectedItemsLack)
            throw new OperationFailedException("Error of received JSON-object veridication:\nResponse has lack of expected data-items (\"GeneralApiResponse<TItem>\").");
          // A success result; all failures, including HTTP status errors, become an error result
          // in the catch below.
          return new ServiceInvocationResult<R>(response);
        }
        catch (Exception e) { return new ServiceInvocationResult<R>(e); }
      }
      finally
      {
        // Unregistered before disposing the source, so a cancel request never reaches a disposed
        // source.
        TELRENEX.UCircuit.ResetExclusiveCancellation();
        cancellation.Dispose();
        // An escape overrides any result or error: the caller gets an ESC-exception instead of a
        // return value.
        if (TELRENEX.UCircuit.IsEscapeRequested) 
          throw new TELRENEX.UEscapeException(typeof(ServiceInvocation), $"{nameof(ESC_Invoke_A)}<R>");
      }
    }
  }
}
