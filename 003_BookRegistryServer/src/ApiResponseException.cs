using System;

namespace BookRegistry.Server
{
    /// <summary>
    /// Thrown by a response object whose data is inconsistent or lacks a value that its state promises
    /// (015 GeneralApiResponse, GeneralApiResponseNI).
    /// </summary>
    public class ApiResponseException : Exception
    {
        public ApiResponseException(string message) : base(message) { }
    }
}
