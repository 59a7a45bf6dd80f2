/*
 * Error page model that shows RequestId only when it has non-blank text.
 */
using System;

namespace MyFlat {
    public class ErrorViewModel {

        public String RequestId;

        public Boolean ShowRequestId { get { return !String.IsNullOrWhiteSpace(RequestId); } }
        
    }
}
