/*
 * Error page model; the request id is shown only when it is not blank.
 */
using CommonHelpers;

namespace MyFlat
{
   public class ErrorViewModel
   {
      public string RequestId;

      public bool ShowRequestId => !RequestId.IsNullOrWhiteSpace();      
   }
}
